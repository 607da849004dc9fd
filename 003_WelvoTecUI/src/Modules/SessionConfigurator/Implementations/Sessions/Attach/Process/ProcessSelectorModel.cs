/*
 * View model for picking processes to attach to. RefreshAsync fetches process info through an
 * elevated trigger client and builds a root item with one child per process that has an executable
 * path. Each new root gets the current filter and sort applied to its default collection view.
 * Search text and sort order are read from and written back to the form settings. Selection is
 * read and written through the filtered view, so hidden processes never count as selected.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach.Process;

internal partial class ProcessSelectorModel : ObservableObject, IProcessSelectorModel
{
    private readonly IAttachToProcessSessionFormSettings formSettings;
    private readonly IMouseService mouseService;
    private readonly ITriggerService triggerService;
    private readonly ILogger<ProcessSelectorModel> logger;
    /// <summary>
    /// Ensures that only one refresh fetches and replaces RootItem at a time.
    /// </summary>
    private readonly AsyncLock mutex = new();
    /// <summary>
    /// Cancelled by Dispose so that a refresh in progress stops.
    /// </summary>
    private readonly CancellationTokenSource disposeCts = new();

    public ProcessSelectorModel(
        IAttachToProcessSessionFormSettings formSettings,
        IMouseService mouseService,
        ITriggerService triggerService,
        ILogger<ProcessSelectorModel> logger)
    {
        this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
        this.mouseService = mouseService ?? throw new ArgumentNullException(nameof(mouseService));
        this.triggerService = triggerService ?? throw new ArgumentNullException(nameof(triggerService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));

        SearchCommand = CommandHelper.CreateCommand(SearchAsync);
        RefreshCommand = CommandHelper.CreateCommand(() => RefreshAsync());

        // A missing saved text becomes empty, which keeps the non-null rule. Assigning the field
        // directly skips OnSearchTextChanged, so nothing is written back to settings.
        searchText = formSettings.SearchText ?? string.Empty;
        SortDescriptions = new BindableCollection<SortDescription>(formSettings.ProcessSortDescriptions.ToSortDescriptions());
        // Falls back to sorting by name in ascending order when no sort was saved.
        if (SortDescriptions.Count == 0)
        {
            SortDescriptions.Add(new SortDescription(nameof(IProcessItem.Name), ListSortDirection.Ascending));
        }

        // The handler is subscribed after the default sort is added, so adding that default
        // neither re-sorts nor saves to settings.
        SortDescriptions.CollectionChanged += SortDescriptions_CollectionChanged;
    }

    public ICommand SearchCommand { get; }
    public ICommand RefreshCommand { get; }
    public IBindableList<SortDescription> SortDescriptions { get; }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            disposeCts.Cancel();
        }
    }

    [ObservableProperty]
    private IProcessItem? rootItem;

    private static ICollectionView GetItemsView(IProcessItem item) => CollectionViewSource.GetDefaultView(item.Items);

    /// <summary>
    /// Re-sorts the current tree and persists the new order to settings.
    /// </summary>
    private void SortDescriptions_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        if (RootItem is not null)
        {
            SortItems(RootItem);
        }

        formSettings.ProcessSortDescriptions.Reset(SortDescriptions.ToSerializableSortDescriptions());
    }

    private void SortItems(IProcessItem item)
    {
        var view = GetItemsView(item);
        // Deferring the refresh applies Clear and AddRange as one refresh instead of one per
        // change.
        using var _ = view.DeferRefresh();

        view.SortDescriptions.Clear();
        view.SortDescriptions.AddRange(SortDescriptions);
    }

    [ObservableProperty]
    [NotNull]
    private string? searchText;

    /// <summary>
    /// Throws before the field changes, so SearchText never holds null.
    /// </summary>
    partial void OnSearchTextChanging(string? value)
    {
        ArgumentNullException.ThrowIfNull(value);
    }

    partial void OnSearchTextChanged(string? value)
    {
        formSettings.SearchText = value;
    }

    partial void OnRootItemChanged(IProcessItem? value)
    {
        if (value is not null)
        {
            // The outer deferral joins filtering and sorting into a single refresh of the view.
            using var _ = GetItemsView(value).DeferRefresh();
            FilterItems(value);
            SortItems(value);
        }
    }

    private void FilterItems(IProcessItem item)
    {
        var view = GetItemsView(item);
        if (string.IsNullOrEmpty(SearchText))
        {
            view.Filter = null;
        }
        else
        {
            // The lambda captures this copy, so later edits to SearchText take effect only when a
            // new root is set.
            var searchText = SearchText;
            // For example, text "12" matches names or descriptions containing "12" and also the
            // process with id 12. Text "note" gives no id, so only name and description can match.
            var processId = int.TryParse(searchText, out var id) ? id : default(int?);
            view.Filter = (i) => FilterItem((IProcessItem)i, searchText, processId);
        }
    }

    private static bool FilterItem(IProcessItem item, string searchText, int? processId) =>
        item.Name.Contains(searchText, StringComparison.OrdinalIgnoreCase) ||
        item.Description?.Contains(searchText, StringComparison.OrdinalIgnoreCase) == true ||
        item.ProcessId == processId;

    /// <summary>
    /// The wait cursor covers both the wait for the lock and the fetch. The linked token cancels on
    /// either the caller's token or Dispose. Cancellation is not caught, so it leaves RootItem
    /// unchanged and propagates. Any other failure is logged, clears RootItem and returns false.
    /// </summary>
    public async Task<bool> RefreshAsync(CancellationToken cancellationToken = default) 
    {
        using var __ = mouseService.BeginAsyncWaitCursor();
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, disposeCts.Token);
        using var _ = await mutex.LockAsync(linkedCts.Token);

        ProcessInfoMessage[] processInfos;
        try
        {
            await using var client = await triggerService.CreateClientAsync(TriggerFlags.ElevatedPrivileges, linkedCts.Token);
            processInfos = await client.GetProcessInfosAsync(linkedCts.Token);
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            logger.LogError(exception, "Error while refreshing the session configurator process list.");
            RootItem = null;
            return false;
        }

        RootItem = CreateItems(processInfos);
        return true;
    }

    private static IProcessItem CreateItems(ProcessInfoMessage[] processInfos)
    {
        // Processes without an executable path are dropped; the root carries no id, path,
        // description, icon or bitness.
        var items = processInfos.Where(p => !string.IsNullOrEmpty(p.ExecutableFileName)).Select(CreateItem);
        return new ProcessItem(
            "Root",
            default,
            default,
            default,
            default,
            default,
            items)
        {
            IsExpanded = true
        };
    }

    private static IProcessItem CreateItem(ProcessInfoMessage processInfo)
    {
        return new ProcessItem(
            GetProcessName(processInfo),
            processInfo.Id,
            string.IsNullOrEmpty(processInfo.ExecutableFileName) ? null : processInfo.ExecutableFileName,
            GetProcessDescription(processInfo),
            GetProcessIcon(processInfo),
            processInfo.Is64Bit,
            null);
    }

    /// <summary>
    /// For example, "C:\Tools\app.exe" gives "app.exe"; a missing path, or any exception from the
    /// lookup, gives an empty string.
    /// </summary>
    private static string GetProcessName(ProcessInfoMessage processInfo)
    {
        try
        {
            if (!string.IsNullOrEmpty(processInfo.ExecutableFileName))
            {
                return Path.GetFileName(processInfo.ExecutableFileName);
            }
        }
        catch { }

        return string.Empty;
    }

    /// <summary>
    /// The fallback order is main window title, then executable description, then file name.
    /// </summary>
    private static string GetProcessDescription(ProcessInfoMessage processInfo)
    {
        if (!string.IsNullOrWhiteSpace(processInfo.MainWindowTitle))
        {
            return processInfo.MainWindowTitle;
        }

        if (!string.IsNullOrWhiteSpace(processInfo.ExecutableDescription))
        {
            return processInfo.ExecutableDescription;
        }

        return GetProcessName(processInfo);
    }

    private static ImageSource? GetProcessIcon(ProcessInfoMessage processInfo)
    {
        if (!string.IsNullOrEmpty(processInfo.ExecutableFileName))
        {
            return ImageHelper.GetShellFileIcon(processInfo.ExecutableFileName, ShellFileIconType.Small);
        }

        return null;
    }

    public int[] GetSelectedProcessIds()
    {
        if (RootItem is null)
        {
            return [];
        }

        // Only items that pass the current filter are considered, and they come in the view's
        // sorted order.
        return GetItemsView(RootItem).Cast<IProcessItem>().Where(i => i.ProcessId.HasValue && i.IsSelected).Select(i => i.ProcessId!.Value).ToArray();
    }

    public void SetSelectedProcessIds(IEnumerable<int> processIds)
    {
        ArgumentNullException.ThrowIfNull(processIds);

        if (RootItem is not null)
        {
            // An item hidden by the filter is deselected even if its id is requested. For example,
            // with ids {5, 7} where only 5 is visible, only item 5 ends up selected.
            var items = GetItemsView(RootItem).Cast<IProcessItem>().ToHashSet();
            var processIdSet = processIds.ToHashSet();
            foreach (var item in RootItem.Items)
            {
                item.IsSelected = item.ProcessId.HasValue && processIdSet.Contains(item.ProcessId.Value) && items.Contains(item);
            }
        }
    }

    /// <summary>
    /// Searching reloads the process list; the new root then picks up the current search text
    /// through OnRootItemChanged.
    /// </summary>
    private async Task SearchAsync()
    {
        await RefreshAsync();
    }
}
