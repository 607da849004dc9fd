/*
 * Carries a selection change: the triggering item and the items added and removed.
 */
using System.Collections.Immutable;

namespace WelvoTec.UI.Core.Mvvm;

internal class ItemSelectionEventArgs<T> : EventArgs
{
    public ItemSelectionEventArgs(T clickedItem, IEnumerable<T> addedItems, IEnumerable<T> removedItems)
    {
        ArgumentNullException.ThrowIfNull(addedItems);
        ArgumentNullException.ThrowIfNull(removedItems);
        ClickedItem = clickedItem;
        // Snapshots the lazy sequences now, so later edits to their sources don't change the
        // event.
        AddedItems = addedItems.ToImmutableArray();
        RemovedItems = removedItems.ToImmutableArray();
    }

    public T ClickedItem { get; }

    public IReadOnlyList<T> AddedItems { get; }

    public IReadOnlyList<T> RemovedItems { get; }
}
