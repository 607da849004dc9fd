/*
 * Produces timeline data of exception throw counts for the selected call tree nodes, optionally
 * narrowed to selected exception descriptions. Each refresh starts from the previous interval
 * values and the highest processed snapshot id, and queries only newer snapshots of the filtered
 * threads. Each snapshot's amount is spread over its time range into fixed-length intervals.
 * Without a thread filter, the previous values are passed on unchanged.
 */
using System.Collections.Immutable;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Data.Snapshots;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Calls;

internal class ExceptionTimelineDataSource(
	IObservable<IThreadFilter> threadFilter,
	IObservable<bool> isSessionStarted,
	TimeSpan refreshPeriod,
	TimeSpan intervalLength,
	IEnumerable<long> callTreeNodeIds,
	IEnumerable<long>? exceptionDescriptionIds = null
) : ThreadTimelineDataSource<SnapshotTimelineData>(threadFilter, isSessionStarted, refreshPeriod)
{
	public TimeSpan IntervalLength { get; } = intervalLength;

	/// <summary>
	/// The ids are copied into immutable lists at construction. A null node sequence throws, while
	/// a null description sequence turns the description filter off.
	/// </summary>
	public IImmutableList<long> CallTreeNodeIds { get; } = [.. callTreeNodeIds ?? throw new ArgumentNullException(nameof(callTreeNodeIds))];

	public IImmutableList<long>? ExceptionDescriptionIds { get; } = exceptionDescriptionIds == null ? null : [.. exceptionDescriptionIds];

	protected override async Task<SnapshotTimelineData> AggregateDataAsync(ThreadTimelineAggregationContext<SnapshotTimelineData> context, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(context);
		cancellationToken.ThrowIfCancellationRequested();

		// The previous result carries forward. Its values are copied into a list that the
		// aggregator extends, and its interval length overrides the configured one so that
		// existing intervals keep their size.
		var intervalValues = context.PreviousData?.IntervalValues.ToList() ?? [];
		var intervalLength = context.PreviousData?.IntervalLength ?? IntervalLength;
		var maxProcessedSnapshotId = context.PreviousData?.MaxProcessedSnapshotId;

		if (context.ThreadFilter != null)
		{
			// The connection, the read transaction and the thread filter table are disposed in
			// reverse order once aggregation finishes.
			await using var databaseConnection = await context.ThreadFilter.Database.OpenConnectionAsync(cancellationToken);
			await using var databaseTransaction = await databaseConnection.BeginTransactionAsync(LockMode.Read, cancellationToken);
			await using var threadFilterTable = await context.ThreadFilter.CreateTableAsync(databaseConnection, cancellationToken);

			maxProcessedSnapshotId = await databaseConnection.InvokeAsync(databaseContext => Aggregate(databaseContext, threadFilterTable.TableName, intervalValues, intervalLength, maxProcessedSnapshotId, CallTreeNodeIds, ExceptionDescriptionIds), cancellationToken);
		}

		return new SnapshotTimelineData(intervalValues, intervalLength, context.RenderImmediately, maxProcessedSnapshotId);
	}

	private static string AmountExpression(params string[] columns) => TimelineSqlHelper.AmountExpression("c", "p", columns);

	private static long? Aggregate(
		ISessionDatabaseInvokeContext databaseContext,
		string threadFilterTableName,
		List<double> intervalValues,
		TimeSpan intervalLength,
		long? maxProcessedSnapshotId,
		IImmutableList<long> callTreeNodeIds,
		IImmutableList<long>? exceptionDescriptionIds
	)
	{
		// The selected ids go into temporary tables that the query joins against. The description
		// table and its join exist only when description ids were given.
		using var selectedCallTreeNodes = databaseContext.CreateTemporaryIdTable("SelectedCallTreeNodes", callTreeNodeIds);
		using var selectedExceptionDescriptions = exceptionDescriptionIds == null ? null : databaseContext.CreateTemporaryIdTable("SelectedExceptionDescriptions", exceptionDescriptionIds);
		var exceptionDescriptionJoin = selectedExceptionDescriptions == null ? string.Empty : "inner join SelectedExceptionDescriptions d on d.Id = c.ExceptionDescriptionId";

		// p is the latest earlier statistics row for the same node, description and thread. It is
		// left-joined, so a first snapshot has no p. AmountExpression combines ThrowCount from c
		// and p. Times are offset from the thread's creation time, and a missing previous time
		// counts as zero.
		var intervalActivities = databaseContext.Connection.ExecuteQuery<IntervalActivity>($@"
				with NewSnapshots as ({TimelineSqlHelper.NewSnapshots(threadFilterTableName, "@MaxProcessedSnapshotId")})

				select
					s.Id as SnapshotId,
					t.CreationTime + ifnull(s.PreviousTime, 0) as BeginTime,
					t.CreationTime + s.Time as EndTime,
					{AmountExpression("ThrowCount")} as Amount
				from
					NewSnapshots s
					inner join Threads t on t.Id = s.ThreadId
					inner join CallTreeExceptionStatistics c on c.ThreadId = t.Id and c.SnapshotTime = s.Time
					inner join SelectedCallTreeNodes n on n.Id = c.CallTreeNodeId
					{exceptionDescriptionJoin}
					left join CallTreeExceptionStatistics p on
						p.CallTreeNodeId = c.CallTreeNodeId and
						p.ExceptionDescriptionId = c.ExceptionDescriptionId and
						p.ThreadId = c.ThreadId and
						p.SnapshotTime = (
							select max(SnapshotTime)
							from CallTreeExceptionStatistics
							where
								CallTreeNodeId = c.CallTreeNodeId and
								ExceptionDescriptionId = c.ExceptionDescriptionId and
								ThreadId = c.ThreadId and
								SnapshotTime < c.SnapshotTime)",
			new { MaxProcessedSnapshotId = maxProcessedSnapshotId }
		);

		var intervalAggregator = new IntervalAggregator(intervalValues, (PreciseTimeSpan)intervalLength);
		// When the aggregator returns null, the previous snapshot id is kept, so the next query
		// still starts after the snapshots that were already processed.
		return intervalAggregator.Add(intervalActivities, databaseContext.CancellationToken) ?? maxProcessedSnapshotId;
	}
}
