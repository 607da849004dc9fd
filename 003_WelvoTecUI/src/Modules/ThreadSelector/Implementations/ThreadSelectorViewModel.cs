/*
 * View model for the thread selector tree list. It connects the tree source, keeps the Filter and
 * Refresh commands' availability current, and turns the selected items into a thread filter. The
 * constructor delegates sorting to the tree source, with total time, largest first, as the
 * default. It also forwards the searched text into the tree source and listens for session
 * database and completion changes. The tree source is attached on the first OnLoaded; later loads
 * refresh while the session is still running. Dispose detaches the session handlers and disposes
 * the search model.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal partial class ThreadSelectorViewModel : TreeListViewModel, IThreadSelectorViewModel
{
	#region Fields

	private readonly ISessionService sessionService;

	private readonly IThreadFilterService threadFilterService;

	private readonly IThreadSelectorTreeSource treeSource;

	/// <summary>
	/// Guards against a second Dispose call removing the handlers and disposing Search again.
	/// </summary>
	private bool disposed;

	#endregion

	#region Properties

	public IGlobalSettings GlobalSettings { get; }

	public IThreadSelectorSettings SelectorSettings { get; }

	public IThreadSelectorSearchModel Search { get; }

	#endregion

	#region Constructors

	public ThreadSelectorViewModel(
		IGlobalSettings globalSettings,
		IThreadSelectorSettings selectorSettings,
		ISessionService sessionService,
		IThreadFilterService threadFilterService,
		IThreadSelectorSearchModel search,
		IThreadSelectorTreeSource treeSource)
	{
		GlobalSettings = globalSettings ?? throw new ArgumentNullException(nameof(globalSettings));
		SelectorSettings = selectorSettings ?? throw new ArgumentNullException(nameof(selectorSettings));
		this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
		this.threadFilterService = threadFilterService ?? throw new ArgumentNullException(nameof(threadFilterService));
		Search = search ?? throw new ArgumentNullException(nameof(search));
		this.treeSource = treeSource ?? throw new ArgumentNullException(nameof(treeSource));

		SortMode = TreeListSortMode.TreeSource;
		SortDescriptions.Add(new("TotalTime", ListSortDirection.Descending));

		sessionService.AddPropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);
		sessionService.AddPropertyChangedHandler(s => s.IsCompleted, SessionService_IsCompletedChanged);

		// The subscription is held in Disposables, so disposing the view model stops search text
		// reaching the tree source.
		Disposables.Add(search.ObserveProperty(s => s.SearchedText).Subscribe(searchText => { this.treeSource.SearchText = searchText; }));
	}

	#endregion

	#region Disposing

	/// <summary>
	/// Base disposal runs on every call, while the cleanup in this method runs only once and only
	/// for disposing == true.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (!disposed && disposing)
		{
			Search.Dispose();
			sessionService.RemovePropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);
			sessionService.RemovePropertyChangedHandler(s => s.IsCompleted, SessionService_IsCompletedChanged);
			disposed = true;
		}

		base.Dispose(disposing);
	}

	#endregion

	#region Commands

	/// <summary>
	/// Filtering needs a loaded tree with at least one selected item that can contribute to a
	/// filter.
	/// </summary>
	private bool CanFilter => !IsLoading && Tree is not null && Tree.Selection.SelectedItems.OfType<IThreadFilterItem>().Any();

	/// <summary>
	/// The generated command field is null until the command is first used, hence the
	/// null-conditional call.
	/// </summary>
	protected override void OnIsLoadingChanged()
	{
		base.OnIsLoadingChanged();
		filterCommand?.NotifyCanExecuteChanged();
	}

	/// <summary>
	/// Detaches from the old tree's selection before the swap, so the old selection stops driving
	/// the command's state.
	/// </summary>
	protected override void OnTreeChanging()
	{
		base.OnTreeChanging();

		if (Tree is not null)
			Tree.Selection.SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;
	}

	/// <summary>
	/// Attaches to the new tree's selection so selection changes re-evaluate CanFilter.
	/// </summary>
	protected override void OnTreeChanged()
	{
		base.OnTreeChanged();

		if (Tree is not null)
			Tree.Selection.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;

		filterCommand?.NotifyCanExecuteChanged();
	}

	private void SelectedItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		filterCommand?.NotifyCanExecuteChanged();
	}

	/// <summary>
	/// Rechecks loading and selection because the state can change between CanExecute and the call.
	/// Each selected item adds its part to one builder. A cancelled build leaves the current
	/// ThreadFilter unchanged.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanFilter))]
	private async Task OnFilterAsync(CancellationToken cancellationToken)
	{
		if (IsLoading || Tree is not IThreadSelectorTree selectorTree)
			return;

		var selectedItems = selectorTree.Selection.SelectedItems.OfType<IThreadFilterItem>().ToList();

		if (selectedItems.Count is 0)
			return;

		IThreadFilterBuilder builder = threadFilterService.CreateFilterBuilder(selectorTree.Database);

		foreach (IThreadFilterItem item in selectedItems)
		{
			item.BuildFilter(builder);
		}

		try
		{
			threadFilterService.ThreadFilter = await builder.CreateFilterAsync(cancellationToken);
		}
		catch (OperationCanceledException)
		{
		}
	}

	[RelayCommand(CanExecute = nameof(CanRefresh))]
	private void Refresh()
	{
		treeSource.Refresh();
	}

	/// <summary>
	/// Only re-evaluated when notified, which SessionService_DatabaseChanged does.
	/// </summary>
	private bool CanRefresh() => sessionService.Database is not null;

	#endregion

	#region Methods

	/// <summary>
	/// The first load only assigns the tree source, which triggers the initial build. Later loads
	/// refresh only while the session is still running, because a completed session was already
	/// refreshed when it finished.
	/// </summary>
	public void OnLoaded()
	{
		if (TreeSource is null)
		{
			TreeSource = treeSource;
		}
		else if (!sessionService.IsCompleted)
		{
			Refresh();
		}
	}

	#endregion

	#region Event handlers

	/// <summary>
	/// Refreshes once the session completes, so the tree reflects the final data.
	/// </summary>
	private void SessionService_IsCompletedChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (sessionService.IsCompleted)
			Refresh();
	}

	/// <summary>
	/// Clears the search so the new database is not shown through the old search, and re-evaluates
	/// CanRefresh, which depends on Database.
	/// </summary>
	private void SessionService_DatabaseChanged(object? sender, PropertyChangedEventArgs e)
	{
		Search.Clear();
		refreshCommand?.NotifyCanExecuteChanged();
	}

	#endregion
}
