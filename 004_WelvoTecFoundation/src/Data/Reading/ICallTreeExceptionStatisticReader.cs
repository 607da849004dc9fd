/*
 * Reads a node's exception throw count within a precise time range, returned as a double.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

public interface ICallTreeExceptionStatisticReader : IStatisticReader, IProfilingReader
{
    double GetNodeThrowCount(long callTreeNodeId, Range<PreciseTimeSpan> timeRange);
}
