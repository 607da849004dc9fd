/*
 * Backs a tree list view. The tree source publishes asynchronous data, each value is loaded into a
 * tree while progress and a loading flag are reported, and each loaded tree replaces the previous
 * one, which is then disposed. SortMode decides whether SortDescriptions are applied to the source
 * or to the tree, whenever the descriptions change or a new source or tree is set.
 * Toolkit-generated change hooks drive these steps, and protected virtual hooks let subclasses
 * react.
 */
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

internal partial class TreeListViewModel : ViewModel, ITreeListViewModel
{
    public IBindableList<SortDescription> SortDescriptions { get; } = new BindableSortDescriptionCollection();

    public TreeListViewModel()
    {
        // Any change to the descriptions re-sorts both the source and the tree, but only the one
        // matching SortMode is actually sorted.
        SortDescriptions.CollectionChanged += SortDescriptions_CollectionChanged;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Setting these to null runs their change handlers, which dispose the source
            // subscription and the current tree.
            TreeSource = null;
            Tree       = null;
        }

        base.Dispose(disposing);
    }

    [ObservableProperty]
    private ITreeListTreeSource? treeSource;

    [ObservableProperty]
    private ITreeListTree? tree;

    protected virtual void OnTreeChanging() { }
    protected virtual void OnTreeChanged() { }

    [ObservableProperty]
    private IProgressInfo? progress;

    protected virtual void OnProgressChanged() { }

    [ObservableProperty]
    public partial bool IsLoading { get; private set; }

    protected virtual void OnIsLoadingChanged() { }

    [ObservableProperty]
    private TreeListSortMode sortMode;

    [ObservableProperty]
    private ActiproSoftware.Windows.Data.Filtering.IDataFilter? filter;

    public virtual void OnFilterApplied()
    {
        // Only a filter that also implements IStringCaptureProvider enables highlighting; any
        // other filter, or null, clears it.
        FilterHighlighter = Filter as IStringCaptureProvider;
    }

    [ObservableProperty]
    public partial IStringCaptureProvider? FilterHighlighter { get; private set; }

    private void SortDescriptions_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        Sort(TreeSource);
        Sort(Tree);
    }

    private void Sort(ITreeListTree? tree)
    {
        // Sorting happens only when the tree also implements ITreeListSortable; otherwise nothing
        // happens.
        if (SortMode == TreeListSortMode.Tree)
        {
            (tree as ITreeListSortable)?.Sort(SortDescriptions);
        }
    }

    private void Sort(ITreeListTreeSource? treeSource)
    {
        if (SortMode == TreeListSortMode.TreeSource)
        {
            (treeSource as ITreeListSortable)?.Sort(SortDescriptions);
        }
    }

    private IDisposable? treeSourceSubscription;

    partial void OnTreeSourceChanged(ITreeListTreeSource? oldValue, ITreeListTreeSource? newValue)
    {
        // The old source's subscription is dropped first, so no result from it can be assigned to
        // Tree afterwards.
        if (treeSourceSubscription is not null)
        {
            treeSourceSubscription.Dispose();
            treeSourceSubscription = null;
        }
        
        if (newValue is not null)
        {
            Sort(newValue);

            // Each value from Data is loaded by GetTreeAsync with the token SelectLatest supplies.
            // Each result becomes Tree, which sorts it and disposes the tree it replaces.
            treeSourceSubscription = newValue.Data
                .SelectLatest(GetTreeAsync)
                .Subscribe(tree => Tree = tree);
        }
    }

    private CancellationToken latestLoadToken;

    private async Task<ITreeListTree> GetTreeAsync(IAsyncData<ITreeListTree> data, CancellationToken cancellationToken)
    {
        // Records this load's token so the progress callback can tell whether a report belongs to
        // the most recent load.
        latestLoadToken = cancellationToken;

        IProgress<IProgressInfo?> progress = new Progress<IProgressInfo?>(p =>
        {
            // Reports can arrive after cancellation because Progress<T> posts to the captured
            // context; this keeps a stale load from overwriting a newer one's progress, while the
            // final null of the latest load still clears it.
            if (!cancellationToken.IsCancellationRequested
                || (p is null && latestLoadToken.Equals(cancellationToken)))
            {
                Progress = p;
            }
        });

        progress.Report(ProgressInfo.Loading);

        // Yielding returns control to the caller before any data is fetched, and a load cancelled
        // during that gap stops here.
        await Task.Yield();
        cancellationToken.ThrowIfCancellationRequested();

        ITreeListTree? tree = null;

        try
        {
            tree = await data.GetValueAsync(progress, cancellationToken);
            // A tree that finished after cancellation is treated as failed: the catch disposes it
            // and rethrows.
            cancellationToken.ThrowIfCancellationRequested();

            return tree;
        }
        catch
        {
            // tree is non-null only when GetValueAsync returned, so a result discarded by
            // cancellation is disposed instead of being dropped undisposed.
            tree?.Dispose();
            throw;
        }
        finally
        {
            // The null report ends progress for this load and, when the callback accepts it, sets
            // IsLoading back to false.
            progress.Report(null);
        }
    }

    public event EventHandler<TreeListItemEventArgs>? BringingItemIntoView;
    public bool BringItemIntoView(ITreeListItem item)
    {
        ArgumentNullException.ThrowIfNull(item);
        return OnBringItemIntoView(item);
    }

    protected virtual bool OnBringItemIntoView(ITreeListItem item)
    {
        ArgumentNullException.ThrowIfNull(item);

        var args = new TreeListItemEventArgs(item);
        BringingItemIntoView?.Invoke(this, args);
        // The result is whatever handlers leave in BroughtIntoView; with no subscriber it is the
        // value the args start with.
        return args.BroughtIntoView;
    }

    partial void OnTreeChanging(ITreeListTree? oldValue, ITreeListTree? newValue)
    {
        OnTreeChanging();
        // When SortMode is Tree, the incoming tree is sorted before it is stored.
        Sort(newValue);
    }

    partial void OnTreeChanged(ITreeListTree? oldValue, ITreeListTree? newValue)
    {
        // The view model disposes the previous tree once it is replaced, and gives the new tree a
        // reference back to itself.
        oldValue?.Dispose();

        if (newValue is not null)
        {
            newValue.ViewModel = this;
        }

        OnTreeChanged();
    }

    partial void OnProgressChanged(IProgressInfo? value)
    {
        // IsLoading is true exactly while some progress is shown, so the final null report from
        // GetTreeAsync clears it.
        IsLoading = value is not null;
        OnProgressChanged();
    }

    partial void OnIsLoadingChanged(bool value)
    {
        OnIsLoadingChanged();
    }
}
