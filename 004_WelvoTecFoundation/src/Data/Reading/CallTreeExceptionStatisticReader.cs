/*
 * Reads how many exceptions one call tree node threw within a time range, summed over every
 * exception description and every thread in the base class's thread filter table. The query wraps
 * the shared range statement and is built once per instance, then cached. Each call binds only the
 * node id, the range ticks and the snapshot cap.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

public class CallTreeExceptionStatisticReader : StatisticReader, ICallTreeExceptionStatisticReader
{
    private string? nodeThrowCountSelect;

    public CallTreeExceptionStatisticReader(
        IProfilerDatabaseConnection connection,
        string? threadFilterTableName,
        long? maxSnapshotId)
        : base(connection, threadFilterTableName, maxSnapshotId)
    {
    }

    public double GetNodeThrowCount(long callTreeNodeId, Range<PreciseTimeSpan> timeRange)
    {
        // Built lazily and reused, because the filter table name is fixed for the instance.
        // total() yields 0.0 over no rows, so a node without exception statistics returns 0 rather
        // than null.
        nodeThrowCountSelect ??= $@"
                    with
                    Statistics as ({SqlStatements.SelectCallTreeExceptionStatisticRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

                    select
                        total(s.ThrowCount) as ThrowCount
                    from
                        Statistics s
                        inner join {ThreadFilterTableName} t on t.Id = s.ThreadId
                    where
                        exists(select 1 from CallTreeExceptionStatistics where CallTreeNodeId = @CallTreeNodeId) and
                        s.CallTreeNodeId = @CallTreeNodeId";

        return Connection.ExecuteScalar<double>(nodeThrowCountSelect, new
        {
            CallTreeNodeId = callTreeNodeId,
            BeginTime = timeRange.Begin.Ticks,
            EndTime = timeRange.End.Ticks,
            MaxSnapshotId = MaxSnapshotId,
        });
    }
}
