using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a type that can get IL statistics.
/// </summary>
public class ILStatisticReader : StatisticReader, IILStatisticReader
{
    /// <summary>
    /// Built once on first use and reused, because the thread filter table name is fixed for this
    /// instance.
    /// </summary>
    private string methodILStatisticsSelect;

    /// <summary>
    /// Initializes a new <see cref="ILStatisticReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <param name="threadFilterTableName">A table name containing the IDs of threads to filter.</param>
    /// <param name="maxSnapshotId">(Optional) The maximum snapshot ID to return statistics for or <see langword="null"/> to return all statistics.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="threadFilterTableName"/> is <see langword="null"/>.</exception>
    /// <remarks><paramref name="maxSnapshotId"/> is used to filter data collected after a labeled snapshot.</remarks>
    public ILStatisticReader(IProfilerDatabaseConnection connection, string threadFilterTableName, long? maxSnapshotId)
        : base(connection, threadFilterTableName, maxSnapshotId)
    {
    }

    /// <summary>
    /// Returns a <see cref="bool"/> indicating whether there are any IL statistics for the specified profiled method.
    /// </summary>
    /// <param name="methodId">The ID of the profiled method.</param>
    /// <returns><see langword="true"/> if there are any IL statistics for the profiled method; otherwise, <see langword="false"/>.</returns>
    /// <exception cref="DataException">A bad SQL statement was executed or there was a problem reading from the database.</exception>
    public bool HasMethodILStatistics(long methodId)
    {
        // Any single row at or below the snapshot limit is enough; the time range and thread
        // filter are not applied here.
        return Connection.ExecuteScalar<bool>(
            """
            select exists(
                select 1
                from
                    ILStatistics i
                    inner join Snapshots s on s.ThreadId = i.ThreadId and s.Time = i.SnapshotTime
                where
                    i.MethodId = @MethodId and
                    (@MaxSnapshotId is null or s.Id <= @MaxSnapshotId))
            """,
            new
            {
                MethodId = methodId,
                MaxSnapshotId
            });
    }

    /// <summary>
    /// Gets IL statistics for the specified profiled method.
    /// </summary>
    /// <param name="methodId">The ID of the profiled method.</param>
    /// <param name="timeRange">A <see cref="Range{T}"/> of <see cref="PreciseTimeSpan"/> to filter IL statistics.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> of <see cref="ILStatisticSpan"/> for the profiled method.</returns>
    /// <exception cref="DataException">A bad SQL statement was executed or there was a problem reading from the database.</exception>
    public IEnumerable<ILStatisticSpan> GetMethodILStatistics(long methodId, Range<PreciseTimeSpan> timeRange)
    {
        // The thread filter table name is spliced into the SQL text, not bound as a parameter, so
        // it must be a valid table name.
        methodILStatisticsSelect ??=
            $"""
            with
            Statistics as ({SqlStatements.SelectILStatisticRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

            select
                s.Offset,
                s.PreviousOffset,
                total(s.ElapsedCpuTime) as ElapsedCpuTime,
                total(s.ElapsedBlockingTime) as ElapsedBlockingTime,
                total(s.BeginEnterCount) as BeginEnterCount,
                total(s.EndEnterCount) as EndEnterCount
            from
                {ThreadFilterTableName} t
                inner join Statistics s on s.ThreadId = t.Id
            where
                s.MethodId = @MethodId
            group by
                s.Offset,
                s.PreviousOffset
            """;

        // Time bounds are passed as raw ticks to match the stored columns.
        IEnumerable<ILStatisticSpanResult> results = Connection.ExecuteQuery<ILStatisticSpanResult>(
            methodILStatisticsSelect,
            new
            {
                MethodId = methodId,
                BeginTime = timeRange.Begin.Ticks,
                EndTime = timeRange.End.Ticks,
                MaxSnapshotId
            });

        // Rows are grouped per offset pair, so each span sums every snapshot and filtered thread
        // for one IL transition.
        return results.Select(r => new ILStatisticSpan(r.Offset, r.PreviousOffset, r.ElapsedTime, r.BeginEnterCount, r.EndEnterCount));
    }

    /// <summary>
    /// Shape of one grouped row; total() in SQLite yields 0.0 for empty groups, so counts are
    /// doubles.
    /// </summary>
    private class ILStatisticSpanResult
    {
        public int Offset { get; set; }
        public int PreviousOffset { get; set; }
        public PreciseTimeSpan ElapsedCpuTime { get; set; }
        public PreciseTimeSpan ElapsedBlockingTime { get; set; }
        public double BeginEnterCount { get; set; }
        public double EndEnterCount { get; set; }
        /// <summary>
        /// Combines the separately summed CPU and blocking time into one value.
        /// </summary>
        public ProfilerTimeSpan ElapsedTime => new ProfilerTimeSpan(ElapsedCpuTime, ElapsedBlockingTime);
    }
}
