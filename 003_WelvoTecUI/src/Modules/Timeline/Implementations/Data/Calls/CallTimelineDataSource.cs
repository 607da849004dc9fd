/*
 * Computes a timeline of time spent in a chosen set of call tree nodes, bucketed into fixed-length
 * intervals, and extends it on each refresh instead of recomputing it. AggregateDataAsync resumes
 * from the previous result's interval values, interval length and last processed snapshot ID, then
 * opens a read transaction and a table of the filtered threads. The outer Aggregate loads the node
 * IDs into a temporary table and runs one or two queries into a single IntervalAggregator that
 * appends to the shared interval list. The snapshot ID it returns becomes the starting point for
 * the next refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Data.Snapshots;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Calls;

internal class CallTimelineDataSource : ThreadTimelineDataSource<SnapshotTimelineData>
{
    public CallTimelineDataSource (IObservable<IThreadFilter?> threadFilter, IObservable<bool> isSessionStarted, TimeSpan refreshPeriod, TimeSpan intervalLength, IEnumerable<long> nonRecursiveCallTreeNodeIds, IEnumerable<long> recursiveCallTreeNodeIds, ProfilerTimeType timeType, bool withChildren) :
            base (threadFilter, isSessionStarted, refreshPeriod)
    {
        ArgumentNullException.ThrowIfNull(nonRecursiveCallTreeNodeIds);
        ArgumentNullException.ThrowIfNull(recursiveCallTreeNodeIds);

        IntervalLength = intervalLength;

        // With children, only the non-recursive IDs are kept; without children the recursive IDs
        // are added too, and the subtracting pass in Aggregate then removes the amounts of each
        // selected node's direct children.
        CallTreeNodeIds = (withChildren ? nonRecursiveCallTreeNodeIds : nonRecursiveCallTreeNodeIds .Concat(recursiveCallTreeNodeIds)).ToImmutableArray();

        TimeType = timeType;
        WithChildren = withChildren;
    }

    public TimeSpan IntervalLength { get; }

    public IImmutableList<long> CallTreeNodeIds { get; }

    public ProfilerTimeType TimeType { get; }
    public bool WithChildren { get; }

    protected override async Task<SnapshotTimelineData> AggregateDataAsync (ThreadTimelineAggregationContext<SnapshotTimelineData> context, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(context);

        cancellationToken.ThrowIfCancellationRequested();

        // ToList makes a new list, so the aggregator appends without changing the previous
        // snapshot data; on the first run the list starts empty and IntervalLength is used.
        var intervalValues = context.PreviousData?.IntervalValues.ToList () ?? [];
        var intervalLength = context.PreviousData?.IntervalLength ?? IntervalLength;

        var maxProcessedSnapshotId = context.PreviousData?.MaxProcessedSnapshotId;

        // Without a thread filter no query runs, and the returned data carries the previous values
        // and snapshot ID forward.
        if (context.ThreadFilter is { } threadFilter)
        {
            // The three resources are disposed in reverse order, so the thread filter table is
            // released before the transaction and the connection close.
            await using (var databaseConnection = await threadFilter.Database.OpenConnectionAsync (cancellationToken))
            await using (var databaseTransaction = await databaseConnection.BeginTransactionAsync(LockMode.Read, cancellationToken))
            await using (var threadFilterTable = await threadFilter.CreateTableAsync (databaseConnection, cancellationToken))
                maxProcessedSnapshotId = await databaseConnection.InvokeAsync (databaseContext => Aggregate (databaseContext, threadFilterTable.TableName, intervalValues, intervalLength, maxProcessedSnapshotId,
                    CallTreeNodeIds, TimeType, WithChildren), cancellationToken);
        }

        return new (intervalValues, intervalLength, context.RenderImmediately, maxProcessedSnapshotId);
    }

    static long? Aggregate (ISessionDatabaseInvokeContext databaseContext, string threadFilterTableName, List<double> intervalValues, TimeSpan intervalLength, long? maxProcessedSnapshotId,
        IImmutableList<long> callTreeNodeIds, ProfilerTimeType timeType, bool withChildren)
    {
        using (databaseContext.CreateTemporaryIdTable ("SelectedCallTreeNodes", callTreeNodeIds))
        {
            var aggregator = new IntervalAggregator (intervalValues, (PreciseTimeSpan)intervalLength);

            List<long?> maxProcessedSnapshotIds =
            [
                Aggregate (databaseContext, threadFilterTableName, maxProcessedSnapshotId, timeType, aggregator, false)
            ];

            // Without children a second pass runs over the same aggregator, so each interval
            // receives the selected nodes' amounts minus those of their direct children.
            if (!withChildren) maxProcessedSnapshotIds.Add (Aggregate (databaseContext, threadFilterTableName, maxProcessedSnapshotId, timeType, aggregator, true));

            // Max over nullable longs ignores nulls and gives null only when every pass returned
            // null, in which case the previous ID is kept; passes returning 40 and null give 40.
            return maxProcessedSnapshotIds.Max () ?? maxProcessedSnapshotId;
        }
    }

    static string AmountExpression (params string[] columns) => TimelineSqlHelper.AmountExpression ("c", "p", columns);

    /// <summary>
    /// Builds and runs one query over the snapshots newer than maxProcessedSnapshotId, with the
    /// amount column chosen by timeType; Total combines the CPU and blocking columns.
    /// </summary>
    static long? Aggregate (ISessionDatabaseInvokeContext databaseContext, string threadFilterTableName, long? maxProcessedSnapshotId, ProfilerTimeType timeType, IntervalAggregator aggregator, bool subtractChildren)
    {
        string amountExpression = timeType switch
        {
            ProfilerTimeType.Cpu => AmountExpression (nameof (ICallTreeNodeStatistics.ElapsedCpuTime)),
            ProfilerTimeType.Blocking => AmountExpression (nameof (ICallTreeNodeStatistics.ElapsedBlockingTime)),
            ProfilerTimeType.Total => AmountExpression (nameof (ICallTreeNodeStatistics.ElapsedCpuTime), nameof (ICallTreeNodeStatistics.ElapsedBlockingTime)),
            _ => throw Argument.InvalidEnumValue (timeType)
        };

        var joins = "inner join SelectedCallTreeNodes n on n.Id = c.CallTreeNodeId";

        if (subtractChildren)
        {
            // Negating the amount makes child rows subtract from the same intervals: a selected
            // node with 10 and a child with 4 contribute 10 and -4, a net 6.
            amountExpression = "-" + amountExpression;

            // Here n is the child node and sn its selected parent, so the p join below looks up
            // the child's earlier statistics rather than the parent's.
            joins = """

                    inner join CallTreeNodes n on n.Id = c.CallTreeNodeId
                    inner join SelectedCallTreeNodes sn on sn.Id = n.ParentId
                    """;
        }

        // Each row spans from the thread's creation time plus the previous snapshot time (0 when
        // there is none) to creation time plus this snapshot's time; p is the same node's row at
        // the latest earlier snapshot on that thread, null when none exists, and the amount
        // expression is built from both c and p.
        var intervalActivities = databaseContext.Connection.ExecuteQuery<IntervalActivity> ($"""
            with NewSnapshots as ({TimelineSqlHelper.NewSnapshots (threadFilterTableName, "@MaxProcessedSnapshotId")})

            select
                s.Id as SnapshotId,
                t.CreationTime + ifnull(s.PreviousTime, 0) as BeginTime,
                t.CreationTime + s.Time as EndTime,
                {amountExpression} as Amount
            from
                NewSnapshots s
                inner join Threads t on t.Id = s.ThreadId
                inner join CallTreeStatistics c on c.ThreadId = t.Id and c.SnapshotTime = s.Time
                {joins}
                left join CallTreeStatistics p on
                    p.CallTreeNodeId = n.Id and
                    p.ThreadId = t.Id and
                    p.SnapshotTime = (
                        select max(SnapshotTime)
                        from CallTreeStatistics
                        where
                            CallTreeNodeId = n.Id and
                            ThreadId = t.Id and
                            SnapshotTime < c.SnapshotTime)
            """, new { MaxProcessedSnapshotId = maxProcessedSnapshotId });

        // Rows go to the shared aggregator, and its return value is used by the caller as this
        // pass's highest processed snapshot ID.
        return aggregator.Add (intervalActivities, databaseContext.CancellationToken);
    }
}
