/*
 * View model that holds the tree of profilable IIS items and reports when its selection changes.
 * RefreshAsync runs under an async lock and can be cancelled by the caller or by Dispose. It
 * reloads the tree from the item service and carries the previous or supplied selection onto the
 * new tree. Item check changes and root replacement both go through a deferred operation that
 * raises SelectionChanged. Assigning RootItem attaches the new root to this model as its Selector
 * and detaches the old one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using Nito.AsyncEx;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal partial class IISProfilableItemSelectorModel : ObservableObject, IIISProfilableItemSelectorModel
{
    private readonly IMouseService mouseService;
    private readonly IIISProfilableItemService itemService;
    private readonly IMessageBoxService messageBoxService;
    private readonly ILogger<IISProfilableItemSelectorModel> logger;
    /// <summary>
    /// Check changes and root replacement raise SelectionChanged through this operation, never
    /// directly.
    /// </summary>
    private readonly DeferredOperation selectionChangedOperation;
    /// <summary>
    /// Serializes refreshes so that two calls cannot interleave their reads and writes of RootItem.
    /// </summary>
    private readonly AsyncLock mutex = new AsyncLock();
    /// <summary>
    /// Cancelled by Dispose and linked into every refresh, so a pending refresh stops once the
    /// model is disposed.
    /// </summary>
    private readonly CancellationTokenSource disposeCts = new CancellationTokenSource();
    
    public IISProfilableItemSelectorModel(IMouseService mouseService, IIISProfilableItemService itemService, IMessageBoxService messageBoxService, ILogger<IISProfilableItemSelectorModel> logger)
    {
        ArgumentNullException.ThrowIfNull(mouseService);
        ArgumentNullException.ThrowIfNull(itemService);
        ArgumentNullException.ThrowIfNull(messageBoxService);
        ArgumentNullException.ThrowIfNull(logger);

        this.mouseService = mouseService;
        this.itemService = itemService;
        this.messageBoxService = messageBoxService;
        this.logger = logger;
        this.selectionChangedOperation = new DeferredOperation(OnSelectionChanged);
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposing only cancels the token. Pending refreshes then end with
    /// OperationCanceledException.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Cancel all asynchronous operations.
            disposeCts.Cancel();
        }
    }
    
    [ObservableProperty]
    public partial IIISProfilableItem? RootItem { get; private set; }
    
    /// <summary>
    /// Command entry point that passes no selection, so the current tree's selection is reused.
    /// Cancellation is swallowed, but other exceptions still propagate.
    /// </summary>
    [RelayCommand]
    private async Task OnRefreshAsync(CancellationToken cancellationToken)
    {
        try
        {
            await RefreshAsync(null, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // ignore
        }
    }
    
    public async Task<bool> RefreshAsync(IIISProfilableItemSelection? selection = null, CancellationToken cancellationToken = default)
    {
        // The linked token fires when either the caller's token or the dispose token is cancelled.
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, disposeCts.Token);
        // Waiting for the lock also honours cancellation, and the lock is released when the method
        // returns.
        using var _ = await mutex.LockAsync(linkedCts.Token);

        // Every refresh waits 5000 ms while it holds the lock. A cancellation during the wait ends
        // the call with OperationCanceledException.
        await Task.Delay(5000, linkedCts.Token);
        
        // Without IIS management the service is not called. The tree is cleared and false is
        // returned after the error message.
        if (!IISHelper.IsIISManagerInstalled())
        {
            await messageBoxService.ShowErrorAsync(Foundation.Strings.IISManagementNotInstalled);
            RootItem = null;

            return false;
        }

        // The wait cursor stays active until the method returns, whatever the outcome.
        using var __ = mouseService.BeginAsyncWaitCursor();
        
        // The selection is read before RootItem is replaced, otherwise the old tree's checks would
        // be lost. An explicitly passed selection takes precedence.
        selection ??= RootItem?.GetSelectionRecursively();
        
        try
        {
            // Cancellation is not caught and propagates to the caller. Other failures are logged,
            // clear the tree and return false.
            RootItem = await itemService.GetItemsAsync(linkedCts.Token);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "Error while refreshing the IIS session configurator profilable items.");
            RootItem = null;
            return false;
        }
                        
        if (selection != null)
        {
            // Reapplies the captured selection to the freshly loaded tree.
            RootItem!.SetSelectionRecursively(selection);
        }
        
        return true;
    }

    public void OnItemCheckedChanged(IIISProfilableItem item)
    {
        ScheduleSelectionChanged();
    }

    private void ScheduleSelectionChanged()
    {
        selectionChangedOperation.Schedule();
    }

    public event EventHandler? SelectionChanged;
    
    protected virtual void OnSelectionChanged()
    {
        SelectionChanged?.Invoke(this, EventArgs.Empty);
    }
    
    /// <summary>
    /// Runs when the generated RootItem setter changes the value. The old root is detached only if
    /// it still points to this model. Every root change schedules SelectionChanged, since the set
    /// of checked items may differ.
    /// </summary>
    partial void OnRootItemChanged(IIISProfilableItem? oldValue, IIISProfilableItem? newValue)
    {
        if (oldValue?.Selector == this)
        {
            oldValue.Selector = null;
        }
        
        if (newValue != null)
        {
            newValue.Selector = this;
        }

        ScheduleSelectionChanged();
    }
}
