/*
 * Tracks a single selected item in a bindable list and keeps it in step with the items' own
 * IsSelected flags when they implement ISelectable. Inserting a selected item, or an item's
 * IsSelected turning true, makes it the selection; the flag turning false or the last equal copy
 * being removed clears it. Changing SelectedItem turns the old item's flag off and the new item's
 * on.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Core.Mvvm;

internal partial class SelectorModel<T> : ObservableObject, ISelectorModel<T>
{
    public SelectorModel()
    {
        var items = new ItemPropertyChangedCollection<T>();
        items.Inserted += Items_Inserted;
        items.Removing += Items_Removing;
        items.ItemPropertyChanged += Items_ItemPropertyChanged;
        Items = items;
    }

    public IBindableList<T> Items { get; }

    [ObservableProperty]
    public partial T? SelectedItem { get; set; }

    private IEqualityComparer<T> Comparer => EqualityComparer<T>.Default;

    private void Items_Inserted(object? sender, ItemHookEventArgs<T> e)
    {
        if (e.Item is ISelectable { IsSelected: true })
            SelectedItem = e.Item;
    }

    private void Items_Removing(object? sender, ItemHookEventArgs<T> e)
    {
        if (!Comparer.Equals(SelectedItem, e.Item))
            return;

        // Runs before removal, so a count of 1 means the last copy; with duplicates the selection
        // stays.
        if (Items.Count(item => Comparer.Equals(item, e.Item)) is 1)
            SelectedItem = default;
    }

    private void Items_ItemPropertyChanged(object? sender, ItemPropertyChangedEventArgs<T> e)
    {
        if (e.Item is ISelectable item && e.IsPropertyChanged(nameof(ISelectable.IsSelected)))
        {
            bool itemIsSelected = Comparer.Equals(e.Item, SelectedItem);
            if (item.IsSelected && !itemIsSelected)
                SelectedItem = e.Item;
            else if (!item.IsSelected && itemIsSelected)
                SelectedItem = default;
        }
    }

    partial void OnSelectedItemChanging(T? value)
    {
        // Default clears the selection; any other value must already be in Items or the set
        // throws.
        if (!Comparer.Equals(value, default) && !Items.Contains(value!))
            throw new ArgumentException("Item not contained in items collection.", nameof(value));
    }

    partial void OnSelectedItemChanged(T? oldValue, T? newValue)
    {
        if (oldValue is ISelectable oldSelectable)
            oldSelectable.IsSelected = false;

        if (newValue is ISelectable newSelectable)
            newSelectable.IsSelected = true;
    }
}
