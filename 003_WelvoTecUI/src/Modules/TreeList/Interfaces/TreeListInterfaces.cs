/*
 * Declares the tree list contracts that link a view model, a tree and its items.
 * ITreeListViewModel holds a tree source, a tree, progress, sort descriptions and a filter.
 * ITreeListTree holds the root item, selection, sort comparer, menu provider and a list of
 * behaviors. Each ITreeListItem refers back to its tree and parent and has an asynchronous
 * child-loading method.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.TreeList.Interfaces;

internal interface ITreeListBehavior
{
    void OnIsSelectedChanged(ITreeListItem item);
}

internal interface ITreeListIcon
{
    ResourceKey ImageSource { get; }
    string? Description { get; }
}

internal interface ITreeListItem : INotifyPropertyChanged
{
    ITreeListTree? Tree { get; }
    ITreeListItem? Parent { get; set; }
    IList<ITreeListIcon> Icons { get; }
    bool IsLoading { get; }
    bool IsExpanded { get; set; }
    bool IsSelected { get; set; }
    bool IsMeta { get; }
    string? SearchText { get; }
    bool CanHaveChildren { get; }
    bool ChildrenLoaded { get; }
    IList<ITreeListItem> Children { get; }
    ICommand? DefaultActionCommand { get; }

    /// <summary>
    /// The cancellation token is optional and defaults to default(CancellationToken), which can
    /// never be cancelled.
    /// </summary>
    Task LoadChildrenAsync(CancellationToken cancellationToken = default);
    Core.Mvvm.IContextMenuViewModel? GetContextMenu();
    ITreeListItem? FindRootItem();
    IEnumerable<ITreeListItem> GetAncestors();
    void BringIntoView();
    void CollapseAll(bool collapseRoot);
    void CollapseSiblings();
    void CollapseDescendants();
    void CollapseOthers();
    /// <summary>
    /// Each Has* flag has a matching method and a matching IRelayCommand for the same collapse
    /// operation, so a change to one of these operations touches three members.
    /// </summary>
    bool HasCollapseAll { get; set; }
    bool HasCollapseSiblings { get; set; }
    bool HasCollapseDescendants { get; set; }
    bool HasCollapseOthers { get; set; }
    CommunityToolkit.Mvvm.Input.IRelayCommand CollapseAllCommand { get; }
    CommunityToolkit.Mvvm.Input.IRelayCommand CollapseSiblingsCommand { get; }
    CommunityToolkit.Mvvm.Input.IRelayCommand CollapseDescendantsCommand { get; }
    CommunityToolkit.Mvvm.Input.IRelayCommand CollapseOthersCommand { get; }
}

internal interface ITreeListItemMenuProvider
{
    Core.Mvvm.IContextMenuViewModel? CreateMenu(ITreeListItem item);
}

internal interface ITreeListToolBarViewModel : Core.Mvvm.IViewModel, INotifyPropertyChanged, IDisposable
{
    ITreeListViewModel? TreeList { get; set; }
    CommunityToolkit.Mvvm.Input.IRelayCommand CollapseAllCommand { get; }
}

/// <summary>
/// The tree also implements ITreeListSortable. Because SortComparer is nullable, a tree may have no
/// comparer set at all.
/// </summary>
internal interface ITreeListTree : INotifyPropertyChanged, ITreeListSortable, IDisposable
{
    ITreeListViewModel? ViewModel { get; set; }
    ITreeListItem? RootItem { get; set; }
    ITreeListSelection Selection { get; }
    CancellationToken DisposeCancellationToken { get; }
    IComparer<ITreeListItem>? SortComparer { get; set; }
    ITreeListItemMenuProvider? ItemMenuProvider { get; set; }
    IList<ITreeListBehavior> Behaviors { get; }
    bool IsTopLevelIndented { get; set; }

    void Defer(Action action);
}

/// <summary>
/// The view model and the tree refer to each other through settable properties
/// (ITreeListViewModel.Tree and ITreeListTree.ViewModel). Both must be assigned before either can
/// be reached from the other.
/// </summary>
internal interface ITreeListViewModel : Core.Mvvm.IViewModel, INotifyPropertyChanged, IDisposable
{
    ITreeListTreeSource? TreeSource { get; set; }
    ITreeListTree? Tree { get; set; }
    Core.Mvvm.IProgressInfo Progress { get; set; }
    bool IsLoading { get; }
    Core.Collections.IBindableList<System.ComponentModel.SortDescription> SortDescriptions { get; }
    ActiproSoftware.Windows.Data.Filtering.IDataFilter? Filter { get; set; }
    Core.Filtering.IStringCaptureProvider FilterHighlighter { get; }

    void OnFilterApplied();
    bool BringItemIntoView(ITreeListItem item);

    event EventHandler<Implementations.TreeListItemEventArgs>? BringingItemIntoView;
}
