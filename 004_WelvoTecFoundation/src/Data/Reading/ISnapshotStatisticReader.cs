/*
 * Reads a SnapshotSpan statistic for a given precise time range.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

public interface ISnapshotStatisticReader : IStatisticReader, IProfilingReader
{
    SnapshotSpan GetStatistic(Range<PreciseTimeSpan> timeRange);
}
