/*
 * Builds the thread selector's tree in the background and rebuilds it whenever one of its inputs
 * changes. CreateDataObservable combines the session database, sort order, time type, time filter,
 * search text, a state container and a manual refresh signal. Each combination becomes a deferred
 * factory that runs CreateTreeAsync. That method reads the latest snapshot id and the "all
 * threads" totals inside one read transaction. It then builds a ThreadSelectorTree whose root item
 * carries those totals. Refresh pushes into the shared subject, which reruns the pipeline without
 * any other input changing.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Implementations.Items;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal partial class ThreadSelectorTreeSource : TreeListTreeSource, IThreadSelectorTreeSource, ITreeListSortable
{
	#region Fields

	private readonly ISessionService sessionService;

	private readonly ITimeFilterService timeFilterService;

	private readonly IObservable<ProfilerTimeType> timeType;

	private readonly Func<IStateContainer> stateFactory;

	private readonly IDeferService deferService;

	private readonly IThreadFilterService threadFilterService;

	/// <summary>
	/// Each value pushed here makes the combined pipeline emit again with unchanged inputs, so the
	/// tree is rebuilt from fresh database contents.
	/// </summary>
	private readonly Subject<Unit> refreshSubject = new();

	#endregion

	#region Properties

	/// <summary>
	/// The generated change notification feeds CreateDataObservable, so every new search text
	/// produces a new tree.
	/// </summary>
	[ObservableProperty]
	public partial string? SearchText { get; set; }

	public IBindableList<SortDescription> SortDescriptions { get; } = new BindableSortDescriptionCollection();

	#endregion

	#region Constructors

	public ThreadSelectorTreeSource(
		ISessionService sessionService,
		ITimeFilterService timeFilterService,
		IObservable<ProfilerTimeType> timeType,
		Func<IStateContainer> stateFactory,
		IDeferService deferService,
		IThreadFilterService threadFilterService)
	{
		this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
		this.timeFilterService = timeFilterService ?? throw new ArgumentNullException(nameof(timeFilterService));
		this.timeType = timeType ?? throw new ArgumentNullException(nameof(timeType));
		this.stateFactory = stateFactory ?? throw new ArgumentNullException(nameof(stateFactory));
		this.deferService = deferService ?? throw new ArgumentNullException(nameof(deferService));
		this.threadFilterService = threadFilterService ?? throw new ArgumentNullException(nameof(threadFilterService));
	}

	#endregion

	#region Methods

	public void Refresh()
	{
		refreshSubject.OnNext(Unit.Default);
	}

	protected override IObservable<IAsyncData<ITreeListTree>> CreateDataObservable()
	{
		IObservable<ISessionDatabase?> database = sessionService.ObserveProperty(s => s.Database);
		IObservable<string?> searchText = this.ObserveProperty(s => s.SearchText);
		// A new state container comes from stateFactory each time the database or the search text
		// emits. Changes to sort, time type, time filter or refresh reuse the latest container.
		IObservable<IStateContainer> state = database.CombineLatest(searchText, (d, s) => stateFactory());

		// CombineLatest emits only once every source has produced a value. The sort and refresh
		// streams get StartWith so they never hold back the first tree. Later, an emission from
		// any single source creates a new factory carrying the latest value of every input.
		return database
			.CombineLatest(
				SortDescriptions.ObserveCollectionChanged().Select(_ => SortDescriptions.ToArray()).StartWith(SortDescriptions.ToArray()),
				timeType,
				timeFilterService.ObserveProperty(s => s.TimeFilter),
				searchText,
				state,
				refreshSubject.StartWith(Unit.Default),
				(database, sortDescriptions, timeType, timeFilter, searchText, state, _) => AsyncData.FromFactory(
					(_, cancellationToken) => CreateTreeAsync(database, sortDescriptions, timeType, timeFilter, searchText, state, cancellationToken)));
	}

	/// <summary>
	/// Returns null instead of a tree when there is no database, or when the time filter still
	/// belongs to an earlier database.
	/// </summary>
	private async Task<ITreeListTree?> CreateTreeAsync(
		ISessionDatabase? database,
		SortDescription[] sortDescriptions,
		ProfilerTimeType timeType,
		ITimeFilter? timeFilter,
		string? searchText,
		IStateContainer state,
		CancellationToken cancellationToken)
	{
		ArgumentNullException.ThrowIfNull(state);

		// Time filter can lag behind current database, so don't rely only on its value to produce items.
		if (database is null || (timeFilter is not null && timeFilter.Database != database))
			return null;

		// Null when no time filter is set. The selected-time parameters then bind as null, and the
		// query returns a null SelectedTime.
		Range<PreciseTimeSpan>? selectedTimeRange = timeFilter?.TimeRange;

		long? maxSnapshotId;
		ThreadSelectorItemResult allItemResult;

		// Both reads share one read transaction, so the snapshot id and the totals describe the
		// same database state. The transaction is disposed before its connection.
		await using (ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken))
		await using (ISessionDatabaseTransaction transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken))
		{
			maxSnapshotId = await connection.InvokeAsync(context => context.Snapshots.GetMaxSnapshotId(), cancellationToken);
			allItemResult = await GetAllItemResultAsync(connection, timeType, selectedTimeRange, maxSnapshotId, cancellationToken);
		}

		ThreadSearchPredicate searchPredicate = new(searchText);

		// TotalTime is dereferenced with "!" and passed for two constructor arguments, so the
		// query's total is expected to be non-null.
		ThreadSelectorTree tree = new(
			database,
			sortDescriptions,
			timeType,
			maxSnapshotId,
			selectedTimeRange,
			searchText,
			searchPredicate.CreateNameHighlighter(),
			searchPredicate.CreateIdHighlighter(),
			allItemResult.SelectedTime,
			allItemResult.TotalTime!.Value,
			allItemResult.TotalTime.Value,
			state,
			deferService,
			threadFilterService);

		// The root "All" item uses AllItemStrategy and copies the aggregate row, with its name
		// replaced by the localized label.
		tree.RootItem = new ThreadFilterItem(tree, new AllItemStrategy(tree), "All")
		{
			Name = allItemResult.Name,
			Id = allItemResult.Id,
			SelectedTime = allItemResult.SelectedTime,
			TotalTime = allItemResult.TotalTime
		};

		return tree;
	}

	private static async Task<ThreadSelectorItemResult> GetAllItemResultAsync(
		ISessionDatabaseConnection connection,
		ProfilerTimeType timeType,
		Range<PreciseTimeSpan>? selectedTimeRange,
		long? maxSnapshotId,
		CancellationToken cancellationToken)
	{
		// Sums the per-thread rows from ThreadSelectorSql.Threads. SelectedTime stays null unless
		// both selected bounds are present, so "no time selection" is kept distinct from a
		// selection of zero time.
		string sql = $"""
			with SelectorThreads as (
				{ThreadSelectorSql.Threads(timeType, "@SelectedBeginTime", "@SelectedEndTime", "@MaxSnapshotId")})
			select
				case
					when @SelectedBeginTime is null or @SelectedEndTime is null then null
					else total(SelectedTime)
				end as SelectedTime,
				total(TotalTime) as TotalTime
			from SelectorThreads
			""";

		// An aggregate query without GROUP BY returns exactly one row even when no threads match,
		// so First() always finds a row.
		ThreadSelectorItemResult result = (await connection.ExecuteQueryAsync<ThreadSelectorItemResult>(sql, new { MaxSnapshotId = maxSnapshotId, SelectedBeginTime = selectedTimeRange?.Begin, SelectedEndTime = selectedTimeRange?.End }, cancellationToken)).First();
		result.Name = Strings.AllThreads;
		return result;
	}

	#endregion
}
