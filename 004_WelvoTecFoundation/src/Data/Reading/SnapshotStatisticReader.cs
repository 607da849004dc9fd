using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a type that can aggregate profiling statistics collected at profiling snapshots.
/// </summary>
public class SnapshotStatisticReader : StatisticReader, ISnapshotStatisticReader
{
    private string statisticSelect;

    /// <summary>
    /// Initializes a new <see cref="SnapshotStatisticReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <param name="threadFilterTableName">A table name containing the IDs of threads to filter.</param>
    /// <param name="maxSnapshotId">(Optional) The maximum snapshot ID to return statistics for or <see langword="null"/> to return all statistics.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="threadFilterTableName"/> is <see langword="null"/>.</exception>
    public SnapshotStatisticReader(IProfilerDatabaseConnection connection, string threadFilterTableName, long? maxSnapshotId)
        : base(connection, threadFilterTableName, maxSnapshotId)
    {
    }

    /// <summary>
    /// Gets a quantity of resources consumed by snapshot statistics within the specified range.
    /// </summary>
    /// <param name="timeRange">A <see cref="Range{T}"/> of <see cref="PreciseTimeSpan"/> to filter snapshot statistics.</param>
    /// <returns>A <see cref="SnapshotSpan"/> representing snapshot statistics within the specified <paramref name="timeRange"/>.</returns>
    /// <exception cref="DataException">A bad SQL statement was executed or there was a problem reading from the database.</exception>
    public SnapshotSpan GetStatistic(Range<PreciseTimeSpan> timeRange)
    {
        // Built once; the thread filter table name is fixed for this instance and spliced into the
        // SQL text.
        statisticSelect ??=
            $"""
            with
            Statistics as ({SqlStatements.SelectSnapshotRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

            select
                total(s.ProfiledCpuTime) as ProfiledCpuTime,
                total(s.ProfiledBlockingTime) as ProfiledBlockingTime,
                total(s.UnprofiledCpuTime) as UnprofiledCpuTime,
                total(s.UnprofiledBlockingTime) as UnprofiledBlockingTime,
                total(s.ProfiledExceptionThrowCount) as ProfiledExceptionThrowCount,
                total(s.UnprofiledExceptionThrowCount) as UnprofiledExceptionThrowCount
            from
                {ThreadFilterTableName} t
                inner join Statistics s on s.ThreadId = t.Id
            """;

        // An aggregate without group by always returns exactly one row, so First() always
        // succeeds; with no matching rows total() gives zeros.
        SnapshotSpanResult result = Connection.ExecuteQuery<SnapshotSpanResult>(
            statisticSelect,
            new
            {
                BeginTime = timeRange.Begin.Ticks,
                EndTime = timeRange.End.Ticks,
                MaxSnapshotId
            }).First();

        // CPU and blocking parts are combined into one span value for profiled and unprofiled
        // time.
        return new SnapshotSpan(result.ProfiledTime, result.UnprofiledTime, result.ProfiledExceptionThrowCount, result.UnprofiledExceptionThrowCount);
    }

    private class SnapshotSpanResult
    {
        public PreciseTimeSpan ProfiledCpuTime { get; set; }
        public PreciseTimeSpan ProfiledBlockingTime { get; set; }
        public PreciseTimeSpan UnprofiledCpuTime { get; set; }
        public PreciseTimeSpan UnprofiledBlockingTime { get; set; }
        public double ProfiledExceptionThrowCount { get; set; }
        public double UnprofiledExceptionThrowCount { get; set; }
        public ProfilerTimeSpan ProfiledTime => new ProfilerTimeSpan(ProfiledCpuTime, ProfiledBlockingTime);
        public ProfilerTimeSpan UnprofiledTime => new ProfilerTimeSpan(UnprofiledCpuTime, UnprofiledBlockingTime);
    }
}
