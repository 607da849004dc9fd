/*
 * Keeps a tree node's three-state selection flag consistent with its children in both directions,
 * reading and writing it through delegates built from a property expression. Setting the node to
 * true or false pushes that value to every child; any child flag or collection change recomputes
 * the node as true, false or null for mixed. IsSyncing stops each direction's writes from
 * triggering the other, and Dispose detaches the handlers.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;

namespace WelvoTec.UI.Core.Mvvm;

internal class RecursiveTreeSelectionManager<TItem> : IDisposable
{
    public RecursiveTreeSelectionManager(
        TItem item,
        ItemPropertyChangedCollection<TItem> children,
        Expression<Func<TItem, bool?>> isSelectedProperty)
    {
        ArgumentNullException.ThrowIfNull(isSelectedProperty);
        this.item = item ?? throw new ArgumentNullException(nameof(item));
        this.children = children ?? throw new ArgumentNullException(nameof(children));
        isSelectedPropertyName = PropertyHelper.GetPropertyName(isSelectedProperty);
        isSelectedGetter = PropertyHelper.CreatePropertyGetter(isSelectedProperty);
        isSelectedSetter = PropertyHelper.CreatePropertySetter(isSelectedProperty);

        // A weak handler filtered to the selection property only; items that don't raise property
        // changes never push selection down.
        if (item is INotifyPropertyChanged notifyPropertyChanged)
            PropertyChangedEventManager.AddHandler(notifyPropertyChanged, Item_IsSelectedChanged, isSelectedPropertyName);

        children.CollectionChanged += Children_CollectionChanged;
        children.ItemPropertyChanged += Children_ItemPropertyChanged;

        // Sets the node's initial flag from its current children, e.g. no children gives false.
        OnChildIsSelectedChanged();
    }

    private readonly TItem item;
    private readonly ItemPropertyChangedCollection<TItem> children;
    private readonly string isSelectedPropertyName;
    private readonly Func<TItem, bool?> isSelectedGetter;
    private readonly Action<TItem, bool?> isSelectedSetter;
    private bool disposed;

    public bool IsSyncing { get; private set; }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposed)
            return;

        if (disposing)
        {
            if (item is INotifyPropertyChanged notifyPropertyChanged)
                PropertyChangedEventManager.RemoveHandler(notifyPropertyChanged, Item_IsSelectedChanged, isSelectedPropertyName);

            children.CollectionChanged -= Children_CollectionChanged;
            children.ItemPropertyChanged -= Children_ItemPropertyChanged;
        }

        disposed = true;
    }

    private bool? GetIsSelected(TItem item) => isSelectedGetter(item);

    private void SetIsSelected(TItem item, bool? value) => isSelectedSetter(item, value);

    private void Item_IsSelectedChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (IsSyncing)
            return;

        bool? isSelected = GetIsSelected(item);
        // The node may not be set to null from outside; null only arises from the children
        // aggregate during syncing.
        if (isSelected is null)
            throw new InvalidOperationException($"It is not allowed to set '{isSelectedPropertyName}' to null.");

        try
        {
            // While true, child change notifications caused by this loop are ignored, so the node
            // isn't recomputed mid-update.
            IsSyncing = true;

            foreach (TItem child in children)
                SetIsSelected(child, isSelected);
        }
        finally
        {
            IsSyncing = false;
        }
    }

    private void Children_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Adding, removing or replacing children can change the aggregate, so it is recomputed.
        OnChildIsSelectedChanged();
    }

    private void Children_ItemPropertyChanged(object? sender, ItemPropertyChangedEventArgs<TItem> e)
    {
        if (e.IsPropertyChanged(isSelectedPropertyName))
            OnChildIsSelectedChanged();
    }

    private void OnChildIsSelectedChanged()
    {
        if (IsSyncing)
            return;

        try
        {
            IsSyncing = true;

            // IsSyncing makes the node's resulting change notification return early instead of
            // pushing the value back down to the children.
            SetIsSelected(item, GetIsSelectedFromChildren());
        }
        finally
        {
            IsSyncing = false;
        }
    }

    private bool? GetIsSelectedFromChildren()
    {
        if (children.Count is 0)
            return false;

        int selectedCount = 0;
        int unSelectedCount = 0;
        foreach (TItem child in children)
        {
            bool? childIsSelected = GetIsSelected(child);
            // Mixed children count in neither tally, so any null child forces the result to null.
            if (childIsSelected is null)
                continue;

            if (childIsSelected == true)
                selectedCount++;
            else
                unSelectedCount++;
        }

        // Example: three children true, true, false give counts 2 and 1; neither equals 3, so the
        // result is null.
        if (selectedCount == children.Count)
            return true;

        if (unSelectedCount == children.Count)
            return false;

        return null;
    }

    /// <summary>
    /// Rejects null unless the manager is currently syncing, when null is the computed mixed state.
    /// </summary>
    public void ValidateSelectionProperty(bool? value)
    {
        if (value is null && !IsSyncing)
            throw new ArgumentNullException(nameof(value));
    }
}
