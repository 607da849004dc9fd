/*
 * Builds SQLite query text that reads profiler counters over a time range. Callers pass SQL
 * expressions, such as parameter names like @BeginTime, and these are pasted verbatim into the
 * text and evaluated for each row. For each thread, the range statements find the snapshots around
 * the begin and end times and look up counter values at those snapshots. They then subtract the
 * value interpolated at begin from the value interpolated at end. Snapshot times are relative to
 * thread creation, so absolute times are shifted by each thread's CreationTime.
 */
using System;

namespace WelvoTec.Foundation.Data.Sql;

public static class SqlStatements
{
    /// <summary>
    /// Correlated subquery giving the latest snapshot time at or before absoluteTime for the thread
    /// aliased as threadTable, or null if there is none. A null maxSnapshotId lifts the cap;
    /// otherwise snapshots with a larger Id are ignored. For example, absolute time 1500 on a
    /// thread created at 1000 looks for Time &lt;= 500.
    /// </summary>
    public static string SelectPreviousSnapshotTime(string absoluteTime, string maxSnapshotId, string threadTable)
    {
        // The arguments are pasted into the text as they are, so only null is rejected.
        ArgumentNullException.ThrowIfNull(absoluteTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);
        ArgumentNullException.ThrowIfNull(threadTable);

        return $@"
                select max(Time)
                from Snapshots
                where
                    (({maxSnapshotId}) is null or Id <= ({maxSnapshotId})) and
                    ThreadId = {threadTable}.Id and
                    Time <= (({absoluteTime}) - {threadTable}.CreationTime)";
    }

    /// <summary>
    /// Mirror of the helper above: the earliest snapshot at or after the time. When the time falls
    /// exactly on a snapshot, both helpers return it, and snapshot_interpolate then returns that
    /// snapshot's value.
    /// </summary>
    public static string SelectNextSnapshotTime(string absoluteTime, string maxSnapshotId, string threadTable)
    {
        ArgumentNullException.ThrowIfNull(absoluteTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);
        ArgumentNullException.ThrowIfNull(threadTable);

        return $@"
                select min(Time)
                from Snapshots
                where
                    (({maxSnapshotId}) is null or Id <= ({maxSnapshotId})) and
                    ThreadId = {threadTable}.Id and
                    Time >= (({absoluteTime}) - {threadTable}.CreationTime)";
    }

    /// <summary>
    /// Latest snapshot time of one thread under the optional cap, with no time bound; threadId is
    /// an SQL expression, not a table alias.
    /// </summary>
    public static string SelectLastSnapshotTime(string maxSnapshotId, string threadId)
    {
        ArgumentNullException.ThrowIfNull(maxSnapshotId);
        ArgumentNullException.ThrowIfNull(threadId);

        return $@"
                select max(Time)
                from Snapshots
                where
                    (({maxSnapshotId}) is null or Id <= ({maxSnapshotId})) and
                    ThreadId = ({threadId})";
    }

    /// <summary>
    /// Returns one row for every thread, with the change in each snapshot counter between beginTime
    /// and endTime. A thread with no snapshots gets 0 in every column, because snapshot_interpolate
    /// treats a missing earlier snapshot as zero and holds that value when there is no later one.
    /// </summary>
    public static string SelectSnapshotRange(string beginTime, string endTime, string maxSnapshotId)
    {
        // The value at end, interpolated between s2 and s3, minus the value at begin, interpolated
        // between s0 and s1.
        string RangeValue(string column)
            => $@"
                    (snapshot_interpolate(({endTime}) - t.CreationTime, s2.Time, s2.{column}, s3.Time, s3.{column})
                        - snapshot_interpolate(({beginTime}) - t.CreationTime, s0.Time, s0.{column}, s1.Time, s1.{column})) as {column}";

        ArgumentNullException.ThrowIfNull(beginTime);
        ArgumentNullException.ThrowIfNull(endTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);

        // Left joins keep threads whose surrounding snapshots are missing; their null times then
        // trigger the fallbacks in snapshot_interpolate.
        return $@"
                select

                    t.Id as ThreadId,

                    {RangeValue("ProfiledCpuTime")},
                    {RangeValue("ProfiledBlockingTime")},
                    {RangeValue("UnprofiledCpuTime")},
                    {RangeValue("UnprofiledBlockingTime")},
                    {RangeValue("ProfiledExceptionThrowCount")},
                    {RangeValue("UnprofiledExceptionThrowCount")}

                from
                    Threads t
    
                    left join Snapshots s0 on s0.ThreadId = t.Id and s0.Time = ({SelectPreviousSnapshotTime(beginTime, maxSnapshotId, "t")})
                    left join Snapshots s1 on s1.ThreadId = t.Id and s1.Time = ({SelectNextSnapshotTime(beginTime, maxSnapshotId, "t")})

                    left join Snapshots s2 on s2.ThreadId = t.Id and s2.Time = ({SelectPreviousSnapshotTime(endTime, maxSnapshotId, "t")})
                    left join Snapshots s3 on s3.ThreadId = t.Id and s3.Time = ({SelectNextSnapshotTime(endTime, maxSnapshotId, "t")})";
    }

    /// <summary>
    /// Gives, per call tree node and thread, the change in hit count and in elapsed CPU and
    /// blocking time over the range. Nodes and threads are cross joined, and the exists filter then
    /// keeps only the pairs that have statistics.
    /// </summary>
    public static string SelectCallTreeStatisticRange(string beginTime, string endTime, string maxSnapshotId)
    {
        // Picks the node's latest statistics row at or before snapshot s{i}, so a snapshot without
        // its own row for the node reuses the most recent earlier row. If s{i} is missing, the
        // comparison is null and d{i} stays null.
        string LeftJoinCallTreeStatistics(int i)
            => $@"
                    left join CallTreeStatistics d{i} on
                        d{i}.CallTreeNodeId = n.Id and
                        d{i}.ThreadId = t.Id and
                        d{i}.SnapshotTime = (
                            select max(SnapshotTime)
                            from CallTreeStatistics
                            where
                                CallTreeNodeId = n.Id and
                                ThreadId = t.Id and
                                SnapshotTime <= s{i}.Time)";

        // Same end-minus-begin scheme as in SelectSnapshotRange, but the values come from the
        // matched statistics rows d0 to d3.
        string RangeValue(string column)
            => $@"
                    (snapshot_interpolate(({endTime}) - t.CreationTime, s2.Time, d2.{column}, s3.Time, d3.{column})
                        - snapshot_interpolate(({beginTime}) - t.CreationTime, s0.Time, d0.{column}, s1.Time, d1.{column})) as {column}";

        ArgumentNullException.ThrowIfNull(beginTime);
        ArgumentNullException.ThrowIfNull(endTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);

        // HitCount subtracts LeaveCount at begin from EnterCount at end, that is, calls entered
        // before the end minus calls already finished before the begin. With 5 leaves at begin and
        // 12 enters at end, HitCount is 7. ParentCallTreeNodeId lets readers total a node's
        // children.
        return $@"
                select

                    n.Id as CallTreeNodeId,
                    n.ParentId as ParentCallTreeNodeId,
                    t.Id as ThreadId,

                    (snapshot_interpolate(({endTime}) - t.CreationTime, s2.Time, d2.EnterCount, s3.Time, d3.EnterCount)
                        - snapshot_interpolate(({beginTime}) - t.CreationTime, s0.Time, d0.LeaveCount, s1.Time, d1.LeaveCount)) as HitCount,

                    {RangeValue("ElapsedCpuTime")},
                    {RangeValue("ElapsedBlockingTime")}

                from
                    CallTreeNodes n
                    inner join Threads t
    
                    left join Snapshots s0 on s0.ThreadId = t.Id and s0.Time = ({SelectPreviousSnapshotTime(beginTime, maxSnapshotId, "t")})
                    left join Snapshots s1 on s1.ThreadId = t.Id and s1.Time = ({SelectNextSnapshotTime(beginTime, maxSnapshotId, "t")})

                    left join Snapshots s2 on s2.ThreadId = t.Id and s2.Time = ({SelectPreviousSnapshotTime(endTime, maxSnapshotId, "t")})
                    left join Snapshots s3 on s3.ThreadId = t.Id and s3.Time = ({SelectNextSnapshotTime(endTime, maxSnapshotId, "t")})

                    {LeftJoinCallTreeStatistics(0)}
                    {LeftJoinCallTreeStatistics(1)}
                    {LeftJoinCallTreeStatistics(2)}
                    {LeftJoinCallTreeStatistics(3)}

                where
                    exists(select 1 from CallTreeStatistics where CallTreeNodeId = n.Id and ThreadId = t.Id)";
    }

    /// <summary>
    /// Same range scheme for exception throw counts, keyed also by exception description. Nodes,
    /// descriptions and threads are cross joined, and only combinations that have statistics for
    /// that triple are kept.
    /// </summary>
    public static string SelectCallTreeExceptionStatisticRange(string beginTime, string endTime, string maxSnapshotId)
    {
        // Latest row for the node, exception description and thread at or before snapshot s{i}.
        string LeftJoinCallTreeExceptionStatistics(int i)
            => $@"
                    left join CallTreeExceptionStatistics d{i} on
                        d{i}.CallTreeNodeId = n.Id and
                        d{i}.ExceptionDescriptionId = e.Id and
                        d{i}.ThreadId = t.Id and
                        d{i}.SnapshotTime = (
                            select max(SnapshotTime)
                            from CallTreeExceptionStatistics
                            where
                                CallTreeNodeId = n.Id and
                                ExceptionDescriptionId = e.Id and
                                ThreadId = t.Id and
                                SnapshotTime <= s{i}.Time)";

        string RangeValue(string column)
            => $@"
                    (snapshot_interpolate(({endTime}) - t.CreationTime, s2.Time, d2.{column}, s3.Time, d3.{column})
                        - snapshot_interpolate(({beginTime}) - t.CreationTime, s0.Time, d0.{column}, s1.Time, d1.{column})) as {column}";

        ArgumentNullException.ThrowIfNull(beginTime);
        ArgumentNullException.ThrowIfNull(endTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);

        return $@"
                select

                    n.Id as CallTreeNodeId,
                    n.ParentId as ParentCallTreeNodeId,
                    e.Id as ExceptionDescriptionId,
                    t.Id as ThreadId,

                    {RangeValue("ThrowCount")}

                from
                    CallTreeNodes n
                    inner join ExceptionDescriptions e
                    inner join Threads t
    
                    left join Snapshots s0 on s0.ThreadId = t.Id and s0.Time = ({SelectPreviousSnapshotTime(beginTime, maxSnapshotId, "t")})
                    left join Snapshots s1 on s1.ThreadId = t.Id and s1.Time = ({SelectNextSnapshotTime(beginTime, maxSnapshotId, "t")})

                    left join Snapshots s2 on s2.ThreadId = t.Id and s2.Time = ({SelectPreviousSnapshotTime(endTime, maxSnapshotId, "t")})
                    left join Snapshots s3 on s3.ThreadId = t.Id and s3.Time = ({SelectNextSnapshotTime(endTime, maxSnapshotId, "t")})

                    {LeftJoinCallTreeExceptionStatistics(0)}
                    {LeftJoinCallTreeExceptionStatistics(1)}
                    {LeftJoinCallTreeExceptionStatistics(2)}
                    {LeftJoinCallTreeExceptionStatistics(3)}

                where
                    exists(select 1 from CallTreeExceptionStatistics where CallTreeNodeId = n.Id and ExceptionDescriptionId = e.Id and ThreadId = t.Id)";
    }

    /// <summary>
    /// Range statistics per IL offset transition. Offsets lists each distinct method, offset,
    /// previous offset and thread found in ILStatistics, so no exists filter is needed.
    /// </summary>
    public static string SelectILStatisticRange(string beginTime, string endTime, string maxSnapshotId)
    {
        // Matches on the full offset key and thread, taking the latest row at or before snapshot
        // s{i}.
        string LeftJoinILStatistics(int i)
            => $@"
                    left join ILStatistics d{i} on
                        d{i}.MethodId = o.MethodId and
                        d{i}.Offset = o.Offset and
                        d{i}.PreviousOffset = o.PreviousOffset and
                        d{i}.ThreadId = o.ThreadId and
                        d{i}.SnapshotTime = (
                            select max(SnapshotTime)
                            from ILStatistics
                            where
                                MethodId = o.MethodId and
                                Offset = o.Offset and
                                PreviousOffset = o.PreviousOffset and
                                ThreadId = o.ThreadId and
                                SnapshotTime <= s{i}.Time)";

        string RangeValue(string column)
            => $@"
                    (snapshot_interpolate(({endTime}) - t.CreationTime, s2.Time, d2.{column}, s3.Time, d3.{column})
                        - snapshot_interpolate(({beginTime}) - t.CreationTime, s0.Time, d0.{column}, s1.Time, d1.{column})) as {column}";

        ArgumentNullException.ThrowIfNull(beginTime);
        ArgumentNullException.ThrowIfNull(endTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);

        // Enter counts are returned separately at begin and at end rather than as a difference.
        // Elapsed times are differences, as in the other statements.
        return $@"
                with Offsets as (select distinct MethodId, Offset, PreviousOffset, ThreadId from ILStatistics)

                select

                    o.*,

                    snapshot_interpolate(({beginTime}) - t.CreationTime, s0.Time, d0.EnterCount, s1.Time, d1.EnterCount) as BeginEnterCount,
                    snapshot_interpolate(({endTime}) - t.CreationTime, s2.Time, d2.EnterCount, s3.Time, d3.EnterCount) as EndEnterCount,

                    {RangeValue("ElapsedCpuTime")},
                    {RangeValue("ElapsedBlockingTime")}

                from
                    Offsets o
                    inner join Threads t on t.Id = o.ThreadId
    
                    left join Snapshots s0 on s0.ThreadId = t.Id and s0.Time = ({SelectPreviousSnapshotTime(beginTime, maxSnapshotId, "t")})
                    left join Snapshots s1 on s1.ThreadId = t.Id and s1.Time = ({SelectNextSnapshotTime(beginTime, maxSnapshotId, "t")})

                    left join Snapshots s2 on s2.ThreadId = t.Id and s2.Time = ({SelectPreviousSnapshotTime(endTime, maxSnapshotId, "t")})
                    left join Snapshots s3 on s3.ThreadId = t.Id and s3.Time = ({SelectNextSnapshotTime(endTime, maxSnapshotId, "t")})

                    {LeftJoinILStatistics(0)}
                    {LeftJoinILStatistics(1)}
                    {LeftJoinILStatistics(2)}
                    {LeftJoinILStatistics(3)}";
    }
}
