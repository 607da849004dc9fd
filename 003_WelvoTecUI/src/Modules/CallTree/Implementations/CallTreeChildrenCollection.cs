/*
 * Holds the children of a call-tree item. It loads them from the item provider and, when the
 * parent is significant, gathers its insignificant children under a single
 * InsignificantCallTreeItem node. callItems keeps every loaded child, while Items holds the
 * visible, ordered list rebuilt by SortItems. A sort is deferred whenever IsSignificant changes on
 * the parent or on any child, because either change moves children into or out of the group.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Implementations;

internal class CallTreeChildrenCollection : TreeListChildrenCollection
{
    private readonly ICallTreeItemProvider itemProvider;
    /// <summary>
    /// All loaded children, including those shown only inside the insignificant group.
    /// </summary>
    private readonly List<ICallCallTreeItem> callItems = [];
    private readonly InsignificantCallTreeItem insignificantItem;
    private bool disposed;

    public CallTreeChildrenCollection(ICallCallTreeItem parent, ICallTreeItemProvider itemProvider)
        : base(parent)
    {
        this.itemProvider = itemProvider ?? throw new ArgumentNullException(nameof(itemProvider));
        this.insignificantItem = new InsignificantCallTreeItem(parent.Tree);
        this.CallItems = new ReadOnlyCollection<ICallCallTreeItem>(callItems);

        parent.PropertyChanged += Parent_PropertyChanged;
    }

    public new ICallCallTreeItem Parent => (ICallCallTreeItem)base.Parent;

    public IReadOnlyList<ICallCallTreeItem> CallItems { get; }

    protected override void Dispose(bool disposing)
    {
        // Guards against running the unsubscribe steps twice.
        if (disposed)
            return;

        if (disposing)
        {
            Parent.PropertyChanged -= Parent_PropertyChanged;

            // Children are tracked only once loaded, so untracking is limited to the same case.
            if (IsLoaded)
            {
                UntrackItemPropertyChanges(callItems);
            }
        }

        base.Dispose(disposing);
        disposed = true;
    }

    private void Parent_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A change in the parent's significance decides whether any children are grouped at all.
        // The IsSortScheduled check keeps bursts of changes down to one sort.
        if (IsLoaded && !IsSortScheduled && e.IsPropertyChanged(nameof(ICallCallTreeItem.IsSignificant)))
        {
            DeferSort();
        }
    }

    protected override void OnItemPropertyChanged(ITreeListItem item, PropertyChangedEventArgs e)
    {
        base.OnItemPropertyChanged(item, e);

        if (IsLoaded && !IsSortScheduled && e.IsPropertyChanged(nameof(ICallCallTreeItem.IsSignificant)))
        {
            DeferSort();
        }
    }

    protected override async Task LoadItemsAsync(CancellationToken cancellationToken)
    {
        var items = await itemProvider.CreateItemsAsync(Parent.Tree, Parent.NodeId, cancellationToken);
        callItems.AddRange(items);
        TrackItemPropertyChanges(callItems);
    }

    protected override void SortItems()
    {
        // Rebuilds from scratch: the group's contents are refreshed first, so the Count check
        // below sees the current grouping.
        Items.Clear();

        UpdateInsignificantItem();

        var items = callItems
            .Where(item => !IsTopInsignificantItem(item))
            .AsEnumerable<ICallGridItem>();

        // The group node appears only when at least one child falls into it.
        if (insignificantItem.Children.Count > 0)
            items = items.Append(insignificantItem);

        items = OrderItems(items);

        using (Items.DeferNotifications())
        {
            foreach (var item in items)
            {
                // Every visible item, including the group node, is re-parented to the owning call
                // item.
                item.Parent = Parent;
                Items.Add(item);
            }
        }
    }

    /// <summary>
    /// Children are grouped only under a significant parent; under an insignificant parent every
    /// child stays visible.
    /// </summary>
    private bool IsTopInsignificantItem(ICallCallTreeItem item)
        => Parent.IsSignificant && !item.IsSignificant;

    private IEnumerable<T> OrderItems<T>(IEnumerable<T> source) where T : ITreeListItem
    {
        // Without a comparer, provider order is kept.
        if (Parent.Tree.SortComparer == null)
            return source;

        return source.OrderBy(item => (ITreeListItem)item, Parent.Tree.SortComparer);
    }

    private void UpdateInsignificantItem()
    {
        var items = OrderItems(callItems.Where(IsTopInsignificantItem));
        insignificantItem.RefreshChildren(items);
    }
}
