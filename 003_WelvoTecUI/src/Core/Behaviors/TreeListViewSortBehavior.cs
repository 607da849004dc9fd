/*
 * Lets a TreeListView's column headers edit a bindable list of SortDescription entries, and keeps
 * each column's sort arrow in step with that list. Columns take part through the SortMemberPath
 * attached property, which is matched against SortDescription.PropertyName. PrimarySortDirection
 * sets the direction a newly added key starts with. Header taps change the list; list changes,
 * column changes, attaching and replacing the list all flow back through
 * UpdateColumnSortDirections. The behavior only edits the list and the arrows and never reorders
 * rows itself.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Grids;
using Microsoft.Xaml.Behaviors;
using WelvoTec.UI.Core.Collections;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Behaviors;

internal class TreeListViewSortBehavior : Behavior<TreeListView>
{
    /// <summary>
    /// Replacing the list moves the change subscription from the old instance to the new one and
    /// resyncs the arrows.
    /// </summary>
    public static readonly DependencyProperty SortDescriptionsProperty =
        DependencyProperty.Register(nameof(SortDescriptions), typeof(IBindableList<SortDescription>), typeof(TreeListViewSortBehavior),
            new PropertyMetadata(null, SortDescriptionsChanged));

    /// <summary>
    /// The default is Ascending, so a column without this setting starts ascending when first added
    /// as a sort key.
    /// </summary>
    public static readonly DependencyProperty PrimarySortDirectionProperty =
        DependencyProperty.RegisterAttached("PrimarySortDirection", typeof(ListSortDirection), typeof(TreeListViewSortBehavior),
            new PropertyMetadata(ListSortDirection.Ascending));

    /// <summary>
    /// Columns left without a path return null here and are ignored by both tap handling and arrow
    /// syncing.
    /// </summary>
    public static readonly DependencyProperty SortMemberPathProperty =
        DependencyProperty.RegisterAttached("SortMemberPath", typeof(string), typeof(TreeListViewSortBehavior));

    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.Columns.CollectionChanged += Columns_CollectionChanged;
        AssociatedObject.ColumnHeaderTapped += AssociatedObject_ColumnHeaderTapped;

        // Initial sync, so the arrows match any descriptions already present when attaching.
        UpdateColumnSortDirections();
    }

    protected override void OnDetaching()
    {
        AssociatedObject.Columns.CollectionChanged -= Columns_CollectionChanged;
        AssociatedObject.ColumnHeaderTapped -= AssociatedObject_ColumnHeaderTapped;

        // Removes the arrows so the detached grid shows no sort state that the behavior no longer
        // maintains.
        ClearColumnSortDirections();

        base.OnDetaching();
    }

    private void AssociatedObject_ColumnHeaderTapped(object? sender, TreeListViewColumnEventArgs e)
    {
        IBindableList<SortDescription>? sortDescriptions = SortDescriptions;
        string sortMemberPath = GetSortMemberPath(e.Column);
        if (sortDescriptions == null || string.IsNullOrEmpty(sortMemberPath)) {
            return;
        }

        // Index of the entry already sorting by this column, or -1. Looking it up first keeps taps
        // from adding a second entry for the same path.
        int sortDescriptionIndex = sortDescriptions.IndexOf(d => d.PropertyName == sortMemberPath);

        // Shift extends a multi-key sort: a new column is appended as the lowest-priority key, and
        // an existing one flips direction in place. Example: with [Size desc], a Shift-tap on Name
        // gives [Size desc, Name asc].
        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
            if (sortDescriptionIndex == -1) {
                AddSortColumn(sortDescriptions, e.Column);
            } else {
                ToggleSortDirection(sortDescriptions, sortDescriptionIndex);
            }
        } else {
            // A plain tap on the only key flips it; any other plain tap replaces the whole list
            // with this column. Example with default Ascending: [Name asc, Size desc] and a tap on
            // Size gives [Size asc], and tapping Size again gives [Size desc].
            if (sortDescriptions.Count == 1 && sortDescriptionIndex != -1) {
                ToggleSortDirection(sortDescriptions, sortDescriptionIndex);
            } else {
                // Deferring combines the clear and the add into one notification, so listeners
                // never see the empty list in between.
                using (sortDescriptions.DeferNotifications()) {
                    sortDescriptions.Clear();
                    AddSortColumn(sortDescriptions, e.Column);
                }
            }
        }
    }

    private static void AddSortColumn(IBindableList<SortDescription> sortDescriptions, TreeListViewColumn column)
    {
        string propertyName = GetSortMemberPath(column);
        ListSortDirection sortDirection = GetPrimarySortDirection(column);

        sortDescriptions.Add(new SortDescription(propertyName, sortDirection));
    }

    private static void ToggleSortDirection(IBindableList<SortDescription> sortDescriptions, int sortDescriptionIndex)
    {
        SortDescription sortDescription = sortDescriptions[sortDescriptionIndex];

        // Ascending flips to Descending and Descending to Ascending; the new value is written back
        // at the same index, keeping the key's priority.
        ListSortDirection sortDirection = sortDescription.Direction == ListSortDirection.Ascending
            ? ListSortDirection.Descending
            : ListSortDirection.Ascending;

        sortDescriptions[sortDescriptionIndex] = new(sortDescription.PropertyName, sortDirection);
    }

    private void Columns_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateColumnSortDirections();
    }

    private void ClearColumnSortDirections()
    {
        foreach (TreeListViewColumn column in AssociatedObject.Columns) {
            column.SortDirection = null;
        }
    }

    private void UpdateColumnSortDirections()
    {
        // SortDescriptionsChanged can run before attaching, when there are no columns to update
        // yet.
        if (AssociatedObject == null) {
            return;
        }

        if (SortDescriptions == null) {
            ClearColumnSortDirections();
        } else {
            // Keyed by PropertyName; ToDictionary throws on a duplicate name, which tap handling
            // never creates. Columns whose path has no entry get a null direction, meaning no
            // arrow.
            var sortDescriptionMap = SortDescriptions.ToDictionary(d => d.PropertyName);

            foreach (TreeListViewColumn column in AssociatedObject.Columns) {
                string sortMemberPath = GetSortMemberPath(column);
                if (!string.IsNullOrEmpty(sortMemberPath) && sortDescriptionMap.TryGetValue(sortMemberPath, out SortDescription sortDescription)) {
                    column.SortDirection = ToColumnSortDirection(sortDescription.Direction);
                } else {
                    column.SortDirection = null;
                }
            }
        }
    }

    private static ColumnSortDirection ToColumnSortDirection(ListSortDirection direction)
    {
        // Any value other than Ascending maps to Descending.
        return direction == ListSortDirection.Ascending
            ? ColumnSortDirection.Ascending
            : ColumnSortDirection.Descending;
    }

    public IBindableList<SortDescription>? SortDescriptions
    {
        get { return (IBindableList<SortDescription>?)GetValue(SortDescriptionsProperty); }
        set { SetValue(SortDescriptionsProperty, value); }
    }

    private static void SortDescriptionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        TreeListViewSortBehavior target = (TreeListViewSortBehavior)d;

        // Weak subscriptions through CollectionChangedEventManager, so the list's handler does not
        // keep the behavior alive.
        if (e.OldValue is INotifyCollectionChanged sortDescriptionsOld) {
            CollectionChangedEventManager.RemoveHandler(sortDescriptionsOld, target.SortDescriptions_CollectionChanged);
        }

        if (e.NewValue is INotifyCollectionChanged sortDescriptionsNew) {
            CollectionChangedEventManager.AddHandler(sortDescriptionsNew, target.SortDescriptions_CollectionChanged);
        }

        target.UpdateColumnSortDirections();
    }

    private void SortDescriptions_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateColumnSortDirections();
    }

    public static ListSortDirection GetPrimarySortDirection(TreeListViewColumn column)
    {
        ArgumentNullException.ThrowIfNull(column);

        return (ListSortDirection)column.GetValue(PrimarySortDirectionProperty);
    }

    public static void SetPrimarySortDirection(TreeListViewColumn column, ListSortDirection value)
    {
        ArgumentNullException.ThrowIfNull(column);

        column.SetValue(PrimarySortDirectionProperty, value);
    }

    public static string GetSortMemberPath(TreeListViewColumn column)
    {
        ArgumentNullException.ThrowIfNull(column);

        return (string)column.GetValue(SortMemberPathProperty);
    }

    public static void SetSortMemberPath(TreeListViewColumn column, string value)
    {
        ArgumentNullException.ThrowIfNull(column);

        column.SetValue(SortMemberPathProperty, value);
    }
}
