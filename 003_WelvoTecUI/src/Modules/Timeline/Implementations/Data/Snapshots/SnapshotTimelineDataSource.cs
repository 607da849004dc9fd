/*
 * Builds a timeline of per-interval values for one snapshot metric, adding only new snapshot rows
 * to the values carried over from the previous refresh. AggregateDataAsync starts from the
 * previous result's values, interval length and last processed snapshot id. When a thread filter
 * is present, it opens a connection and a read transaction, creates the filter's table, and runs
 * the static Aggregate inside that connection. Aggregate queries each new snapshot's begin and end
 * time and amount and feeds them to an IntervalAggregator over the same value list. It returns the
 * highest processed id, which becomes the next refresh's starting point.
 */
using Nito.AsyncEx;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Snapshots;

internal class SnapshotTimelineDataSource : ThreadTimelineDataSource<SnapshotTimelineData> {
    public SnapshotTimelineDataSource(
        IObservable<IThreadFilter?> threadFilter,
        IObservable<bool> isSessionStarted,
        TimeSpan refreshPeriod,
        TimeSpan intervalLength,
        SnapshotTimelineMetric metric)
        : base(threadFilter, isSessionStarted, refreshPeriod) {
        IntervalLength = intervalLength;
        Metric = metric;
    }

    public TimeSpan IntervalLength { get; }
    public SnapshotTimelineMetric Metric { get; }

    protected override async Task<SnapshotTimelineData> AggregateDataAsync(
        ThreadTimelineAggregationContext<SnapshotTimelineData> context,
        CancellationToken cancellationToken = default) {

        ArgumentNullException.ThrowIfNull(context);
        cancellationToken.ThrowIfCancellationRequested();

        // ToList copies the earlier values, so new amounts go into a fresh list and the previous
        // result object is not changed.
        List<double> intervalValues = context.PreviousData?.IntervalValues.ToList() ?? [];
        // The length stored with earlier data wins over the configured one, so values already
        // placed in buckets keep the length they were built with.
        TimeSpan intervalLength = context.PreviousData?.IntervalLength ?? IntervalLength;
        long? maxProcessedSnapshotId = context.PreviousData?.MaxProcessedSnapshotId;

        // With no filter, the previous values, length and id are returned again, wrapped with the
        // current RenderImmediately flag.
        if (context.ThreadFilter != null) {
            await using var databaseConnection = await context.ThreadFilter.Database.OpenConnectionAsync(cancellationToken);

            // The filter table creation and the query run inside the same read transaction.
            await using (await databaseConnection.BeginTransactionAsync(LockMode.Read, cancellationToken)) {
                IThreadFilterTable? threadFilterTable = null;

                // The finally block disposes the filter table even when the query throws or is
                // cancelled, and is skipped if table creation itself failed.
                try {
                    threadFilterTable = await context.ThreadFilter.CreateTableAsync(databaseConnection, cancellationToken);

                    // Aggregate fills intervalValues in place, and that same list is what gets
                    // returned below.
                    maxProcessedSnapshotId = await databaseConnection.InvokeAsync(ctx => Aggregate(ctx, threadFilterTable.TableName, intervalValues, intervalLength, maxProcessedSnapshotId, Metric), cancellationToken);
                }
                finally {
                    if (threadFilterTable != null) {
                        await threadFilterTable.DisposeAsync();
                    }
                }
            }
        }

        return new SnapshotTimelineData(intervalValues, intervalLength, context.RenderImmediately, maxProcessedSnapshotId);
    }

    private static string AmountExpression(params string[] columns)
        => TimelineSqlHelper.AmountExpression("s", "p", columns);

    private static long? Aggregate(ISessionDatabaseInvokeContext databaseContext, string threadFilterTableName, List<double> intervalValues, TimeSpan intervalLength, long? maxProcessedSnapshotId, SnapshotTimelineMetric metric) {
        // Total-time metrics combine the CPU and blocking columns into one expression, and any
        // unknown enum value throws.
        string amountExpression = metric switch {
            SnapshotTimelineMetric.ProfiledCpuTime => AmountExpression("ProfiledCpuTime"),
            SnapshotTimelineMetric.ProfiledBlockingTime => AmountExpression("ProfiledBlockingTime"),
            SnapshotTimelineMetric.ProfiledTotalTime => AmountExpression("ProfiledCpuTime", "ProfiledBlockingTime"),
            SnapshotTimelineMetric.UnprofiledCpuTime => AmountExpression("UnprofiledCpuTime"),
            SnapshotTimelineMetric.UnprofiledBlockingTime => AmountExpression("UnprofiledBlockingTime"),
            SnapshotTimelineMetric.UnprofiledTotalTime => AmountExpression("UnprofiledCpuTime", "UnprofiledBlockingTime"),
            SnapshotTimelineMetric.ProfiledExceptionThrowCount => AmountExpression("ProfiledExceptionThrowCount"),
            SnapshotTimelineMetric.UnprofiledExceptionThrowCount => AmountExpression("UnprofiledExceptionThrowCount"),
            _ => throw Argument.InvalidEnumValue(metric)
        };

        // Times are offsets from the thread's creation, so a thread created at 100 with previous
        // snapshot time 5 and current time 8 gives the span 105 to 108. A first snapshot with no
        // previous time starts at creation, and the left join supplies the previous row under
        // alias p for the amount expression.
        var newActivities = databaseContext.Connection.ExecuteQuery<IntervalActivity>(
            $"""
                with NewSnapshots as ({TimelineSqlHelper.NewSnapshots(threadFilterTableName, "@MaxProcessedSnapshotId")})

                select
                    s.Id as SnapshotId,
                    t.CreationTime + ifnull(s.PreviousTime, 0) as BeginTime,
                    t.CreationTime + s.Time as EndTime,
                    {amountExpression} as Amount
                from
                    NewSnapshots s
                    inner join Threads t on t.Id = s.ThreadId
                    left join Snapshots p on p.ThreadId = s.ThreadId and p.Time = s.PreviousTime
                """,
            new { MaxProcessedSnapshotId = maxProcessedSnapshotId });

        IntervalAggregator aggregator = new(intervalValues, (PreciseTimeSpan)intervalLength);

        // If the aggregator reports no new id, the earlier id is kept so the next refresh resumes
        // from the same point.
        return aggregator.Add(newActivities, databaseContext.CancellationToken) ?? maxProcessedSnapshotId;
    }
}
