using System.Collections.Immutable;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Core.Mvvm;

internal partial class ItemSelection<T> : ObservableObject, IItemSelection<T>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ItemSelection{T}" /> class.
    /// </summary>
    /// <param name="isSelected">A delegate that gets a value indicating that an item is selected.</param>
    /// <exception cref="ArgumentNullException"><paramref name="isSelected" /> is <see langword="null" />.</exception>
    public ItemSelection(Func<T, bool> isSelected)
    {
        // The delegate is the source of truth; the collections here only mirror what it reports.
        this.isSelected = isSelected ?? throw new ArgumentNullException(nameof(isSelected));
        SelectedItems = new ReadOnlyBindableCollection<T>(selectedItems);
        raiseSelectionChangedOperation = new DeferredOperation(RaiseSelectionChanged);
    }

    private readonly Func<T, bool> isSelected;
    /// <summary>
    /// The hash set gives constant-time membership, while the bindable list keeps the order in
    /// which items were selected.
    /// </summary>
    private readonly HashSet<T> lookup = [];
    private readonly BindableCollection<T> selectedItems = [];
    /// <summary>
    /// Snapshot taken at the last raised event, used to compute added and removed items across a
    /// batch of changes.
    /// </summary>
    private readonly List<T> oldSelectedItems = [];
    private readonly DeferredOperation raiseSelectionChangedOperation;
    private T? clickedItem;

    /// <summary>
    /// Gets a read-only collection of the selected items.
    /// </summary>
    /// <value>A read-only collection of selected items.</value>
    public IReadOnlyBindableList<T> SelectedItems { get; }

    [ObservableProperty]
    public partial T? SelectedItem { get; private set; }

    public virtual void NotifySelectionChanged(T item)
    {
        // Null items cannot be stored in the hash set lookup consistently, so they are rejected.
        if (item is null)
            throw new ArgumentNullException(nameof(item));

        bool itemChanged;
        if (isSelected(item))
        {
            if (itemChanged = lookup.Add(item))
                selectedItems.Add(item);
        }
        else if (itemChanged = lookup.Remove(item))
        {
            selectedItems.Remove(item);
        }

        // Repeated notifications for an item already in the right state are ignored, so no event
        // is scheduled.
        if (!itemChanged)
            return;

        clickedItem = item;
        // The most recently selected item becomes the current one; for example after selecting A
        // then B, removing B leaves A.
        SelectedItem = selectedItems.Count is 0 ? default : selectedItems[^1];
        // Deferred so many notifications in one pass, such as a range selection, produce a single
        // event.
        raiseSelectionChangedOperation.Schedule();
    }

    private void RaiseSelectionChanged()
    {
        // A select and deselect of the same item within one batch nets to no change and raises
        // nothing.
        if (oldSelectedItems.SequenceEqual(selectedItems))
            return;

        IEnumerable<T> addedItems = selectedItems.Except(oldSelectedItems);
        IEnumerable<T> removedItems = oldSelectedItems.Except(selectedItems);
        ItemSelectionEventArgs<T> eventArgs = new(clickedItem!, addedItems, removedItems);

        oldSelectedItems.Clear();
        oldSelectedItems.AddRange(selectedItems);
        // Reset before raising so a handler that changes the selection starts a fresh batch.
        clickedItem = default;

        OnSelectionChanged(eventArgs);
    }

    /// <summary>
    /// Occurs when a selection changed.
    /// </summary>
    public event EventHandler<ItemSelectionEventArgs<T>>? SelectionChanged;

    /// <summary>
    /// Raises the <see cref="SelectionChanged" /> event.
    /// </summary>
    /// <param name="e">An <see cref="ItemSelectionEventArgs{TItem}" /> instance containing the event data.</param>
    protected virtual void OnSelectionChanged(ItemSelectionEventArgs<T> e) => SelectionChanged?.Invoke(this, e);
}
