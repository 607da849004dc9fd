/*
 * Reads call-tree node statistics and the elapsed time of a node's children, each limited to a
 * precise time range.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

public interface ICallTreeStatisticReader : IStatisticReader, IProfilingReader
{
    CallTreeStatisticSpan GetNodeStatistic(long callTreeNodeId, Range<PreciseTimeSpan> timeRange);

    ProfilerTimeSpan GetElapsedChildTime(long callTreeNodeId, Range<PreciseTimeSpan> timeRange);
}
