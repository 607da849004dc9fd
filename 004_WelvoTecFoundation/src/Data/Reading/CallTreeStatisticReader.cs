/*
 * Totals call tree timing statistics over a time range for the threads in the base class's filter
 * table. It can return a node's own elapsed time and hit count, or the elapsed time of the node's
 * direct children. Both queries wrap the shared range statement, are built once per instance and
 * cached in fields, and are then bound per call with the node id, range ticks and snapshot cap.
 * Result rows map into a private type that pairs CPU and blocking time.
 */
using System.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

public class CallTreeStatisticReader : StatisticReader, ICallTreeStatisticReader
{
    private string? elapsedChildTimeSelect;
    private string? nodeStatisticSelect;

    public CallTreeStatisticReader(
        IProfilerDatabaseConnection connection,
        string? threadFilterTableName,
        long? maxSnapshotId)
        : base(connection, threadFilterTableName, maxSnapshotId)
    {
    }

    public ProfilerTimeSpan GetElapsedChildTime(long callTreeNodeId, Range<PreciseTimeSpan> timeRange)
    {
        // Filters on ParentCallTreeNodeId, so it totals every direct child of the node but not the
        // node itself.
        elapsedChildTimeSelect ??= $@"
                    with
                    Statistics as ({SqlStatements.SelectCallTreeStatisticRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

                    select
                        total(s.ElapsedCpuTime) as ElapsedCpuTime,
                        total(s.ElapsedBlockingTime) as ElapsedBlockingTime
                    from
                        {ThreadFilterTableName} t
                        inner join Statistics s on s.ThreadId = t.Id
                    where
                        s.ParentCallTreeNodeId = @ParentCallTreeNodeId";

        // An aggregate without group by always returns one row, and total() gives 0.0 over no
        // rows, so First() does not fail for a node without children.
        return Connection.ExecuteQuery<CallTreeStatisticSpanResult>(elapsedChildTimeSelect, new
        {
            ParentCallTreeNodeId = callTreeNodeId,
            BeginTime = timeRange.Begin.Ticks,
            EndTime = timeRange.End.Ticks,
            MaxSnapshotId = MaxSnapshotId,
        }).First().ElapsedTime;
    }

    public CallTreeStatisticSpan GetNodeStatistic(long callTreeNodeId, Range<PreciseTimeSpan> timeRange)
    {
        nodeStatisticSelect ??= $@"
                    with
                    Statistics as ({SqlStatements.SelectCallTreeStatisticRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

                    select
                        total(s.ElapsedCpuTime) as ElapsedCpuTime,
                        total(s.ElapsedBlockingTime) as ElapsedBlockingTime,
                        total(s.HitCount) as HitCount
                    from
                        {ThreadFilterTableName} t
                        inner join Statistics s on s.ThreadId = t.Id
                    where
                        s.CallTreeNodeId = @CallTreeNodeId";

        // A node with no statistics for the filtered threads yields zero time and zero hits here
        // rather than no row.
        var result = Connection.ExecuteQuery<CallTreeStatisticSpanResult>(nodeStatisticSelect, new
        {
            CallTreeNodeId = callTreeNodeId,
            BeginTime = timeRange.Begin.Ticks,
            EndTime = timeRange.End.Ticks,
            MaxSnapshotId = MaxSnapshotId,
        }).First();

        return new CallTreeStatisticSpan(
            result.ElapsedTime,
            result.HitCount);
    }

    /// <summary>
    /// Receives the query columns by name. ElapsedTime joins the CPU and blocking totals. HitCount
    /// is a double because it comes from interpolated counters.
    /// </summary>
    private class CallTreeStatisticSpanResult
    {
        public PreciseTimeSpan ElapsedCpuTime { get; set; }

        public PreciseTimeSpan ElapsedBlockingTime { get; set; }

        public double HitCount { get; set; }

        public ProfilerTimeSpan ElapsedTime
            => new(ElapsedCpuTime, ElapsedBlockingTime);
    }
}
