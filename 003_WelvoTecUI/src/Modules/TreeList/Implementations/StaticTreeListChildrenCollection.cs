/*
 * Serves a fixed set of child items, copied into an immutable array when the collection is built.
 * Loading points every item at the owning tree item and starts watching their property changes.
 * Sorting rebuilds the visible list from that array, ordered by the tree's comparer or left in the
 * original order when there is none. Disposal stops the watching.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

class StaticTreeListChildrenCollection : TreeListChildrenCollection
{
    private readonly ImmutableArray<ITreeListItem> items;
    private bool disposed;

    public StaticTreeListChildrenCollection(ITreeListItem parent, IEnumerable<ITreeListItem> items)
        : base(parent)
    {
        ArgumentNullException.ThrowIfNull(items);
        this.items = items.ToImmutableArray();
    }
    protected override void Dispose(bool disposing)
    {
        // The IsLoaded check is needed because handlers are attached only in LoadItemsAsync;
        // before a load there is nothing to detach.
        if (disposing && !disposed && IsLoaded)
        {
            UntrackItemPropertyChanges(items);
        }

        base.Dispose(disposing);
        disposed = true;
    }
    protected override Task LoadItemsAsync(CancellationToken cancellationToken)
    {
        foreach (var item in items)
        {
            // Items get the collection's owner as their parent, not the collection, so they hang
            // directly under that tree item.
            item.Parent = this.Parent;
        }

        TrackItemPropertyChanges(items);
        return Task.CompletedTask;
    }
    protected override void SortItems()
    {
        IEnumerable<ITreeListItem> sortedItems = items.AsEnumerable();

        var comparer = this.Parent.Tree.SortComparer;
        if (comparer != null)
        {
            // Order is a stable sort, so items the comparer ranks equal keep their original order
            // from the array.
            sortedItems = sortedItems.Order(comparer);     
        }

        using (this.Items.DeferNotifications())
        {
            this.Items.Clear();
            this.Items.AddRange(sortedItems);
        }
    }
}
