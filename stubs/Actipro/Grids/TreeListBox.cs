// Stand-in for ActiproSoftware's TreeListBox: shows the tree below RootItem as a flat list of
// indented rows (an item's children follow it while it is expanded), read through ItemAdapter;
// with a DataFilter an item shows while it or a descendant it already has is included.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Data.Filtering;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListBox : ListBox
{
    public static readonly DependencyProperty RootItemProperty = DependencyProperty.Register(
        nameof(RootItem), typeof(object), typeof(TreeListBox), new PropertyMetadata(null, OnTreeChanged));

    public static readonly DependencyProperty IsRootItemVisibleProperty = DependencyProperty.Register(
        nameof(IsRootItemVisible), typeof(bool), typeof(TreeListBox), new PropertyMetadata(true, OnTreeChanged));

    public static readonly DependencyProperty ItemAdapterProperty = DependencyProperty.Register(
        nameof(ItemAdapter), typeof(TreeListBoxItemAdapter), typeof(TreeListBox), new PropertyMetadata(null, OnTreeChanged));

    public static readonly DependencyProperty DataFilterProperty = DependencyProperty.Register(
        nameof(DataFilter), typeof(IDataFilter), typeof(TreeListBox), new PropertyMetadata(null, OnDataFilterChanged));

    public static readonly DependencyProperty IndentIncrementProperty = DependencyProperty.Register(
        nameof(IndentIncrement), typeof(double), typeof(TreeListBox), new PropertyMetadata(16.0, OnTreeChanged));

    public static readonly RoutedEvent FilterAppliedEvent = EventManager.RegisterRoutedEvent(
        nameof(FilterApplied), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TreeListBox));

    private readonly ObservableCollection<Row> rows = [];
    private readonly HashSet<TreeListBoxItem> containers = [];
    private readonly List<INotifyCollectionChanged> observedCollections = [];
    private readonly List<INotifyPropertyChanged> observedItems = [];
    private bool isRefreshPending;

    public TreeListBox()
    {
        ItemsSource = rows;
    }

    public event RoutedEventHandler FilterApplied
    {
        add => AddHandler(FilterAppliedEvent, value);
        remove => RemoveHandler(FilterAppliedEvent, value);
    }

    public event EventHandler<TreeListBoxItemMenuEventArgs>? ItemMenuRequested;

    public object? RootItem { get => GetValue(RootItemProperty); set => SetValue(RootItemProperty, value); }

    public bool IsRootItemVisible { get => (bool)GetValue(IsRootItemVisibleProperty); set => SetValue(IsRootItemVisibleProperty, value); }

    public TreeListBoxItemAdapter? ItemAdapter { get => (TreeListBoxItemAdapter?)GetValue(ItemAdapterProperty); set => SetValue(ItemAdapterProperty, value); }

    public IDataFilter? DataFilter { get => (IDataFilter?)GetValue(DataFilterProperty); set => SetValue(DataFilterProperty, value); }

    public double IndentIncrement { get => (double)GetValue(IndentIncrementProperty); set => SetValue(IndentIncrementProperty, value); }

    /// <summary>Expands the ancestors of <paramref name="item"/>, selects it and scrolls to it; false when the item is not in the tree.</summary>
    public bool BringItemIntoView(object item)
    {
        ArgumentNullException.ThrowIfNull(item);
        if (ItemAdapter is not { } adapter || RootItem is null || FindPath(adapter, RootItem, item) is not { } path)
        {
            return false;
        }
        foreach (var ancestor in path.Take(path.Count - 1))
        {
            adapter.SetIsExpanded(this, ancestor, true);
        }
        Refresh();
        var row = Items.Cast<Row>().FirstOrDefault(r => Equals(r.Item, item));
        if (row is null)
        {
            return false;
        }
        SelectedItem = row;
        ScrollIntoView(row);
        return true;
    }

    protected override DependencyObject GetContainerForItemOverride() => new TreeListBoxItem();

    protected override bool IsItemItsOwnContainerOverride(object item) => item is TreeListBoxItem;

    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        base.PrepareContainerForItemOverride(element, item);
        ((TreeListBoxItem)element).Prepare(this, (Row)item);
        containers.Add((TreeListBoxItem)element);
    }

    protected override void ClearContainerForItemOverride(DependencyObject element, object item)
    {
        containers.Remove((TreeListBoxItem)element);
        base.ClearContainerForItemOverride(element, item);
    }

    /// <summary>The content of a row; a tree list view returns its cells.</summary>
    protected internal virtual object CreateRowContent(object item) => item;

    internal void ToggleIsExpanded(object item)
    {
        if (ItemAdapter is { } adapter)
        {
            adapter.SetIsExpanded(this, item, !adapter.GetIsExpanded(this, item));
            Refresh();
        }
    }

    internal ContextMenu? RequestItemMenu(object item)
    {
        var args = new TreeListBoxItemMenuEventArgs(item);
        ItemMenuRequested?.Invoke(this, args);
        return args.Menu;
    }

    /// <summary>Rebuilds the rows from the tree.</summary>
    internal void Refresh()
    {
        isRefreshPending = false;
        foreach (var collection in observedCollections)
        {
            collection.CollectionChanged -= Tree_CollectionChanged;
        }
        foreach (var observed in observedItems)
        {
            observed.PropertyChanged -= Item_PropertyChanged;
        }
        observedCollections.Clear();
        observedItems.Clear();

        var newRows = new List<Row>();
        if (ItemAdapter is { } adapter && RootItem is { } root)
        {
            AddRows(adapter, IsRootItemVisible ? [root] : GetObservedChildren(adapter, root), 0, newRows);
        }

        // Only the rows between the unchanged start and end are replaced, so that rows keep their
        // containers, selection and scroll position.
        var start = 0;
        while (start < rows.Count && start < newRows.Count && rows[start] == newRows[start])
        {
            start++;
        }
        var end = 0;
        while (end < rows.Count - start && end < newRows.Count - start && rows[^(end + 1)] == newRows[^(end + 1)])
        {
            end++;
        }
        for (var i = rows.Count - end - 1; i >= start; i--)
        {
            rows.RemoveAt(i);
        }
        for (var i = start; i < newRows.Count - end; i++)
        {
            rows.Insert(i, newRows[i]);
        }
        foreach (var container in containers)
        {
            container.UpdateState();
        }
    }

    /// <summary>Adds the rows of <paramref name="items"/> and, below each expanded one, of its children (depth first, without recursion).</summary>
    private void AddRows(TreeListBoxItemAdapter adapter, IEnumerable<object> items, int level, List<Row> rows)
    {
        var included = new Dictionary<object, bool>(ReferenceEqualityComparer.Instance);
        var stack = new Stack<(object Item, int Level)>(items.Reverse().Select(i => (i, level)));
        while (stack.Count > 0)
        {
            var (item, itemLevel) = stack.Pop();
            if (DataFilter is { } filter && !IsIncluded(adapter, filter, item, included))
            {
                continue;
            }
            rows.Add(new Row(item, itemLevel));
            if (item is INotifyPropertyChanged observed)
            {
                observed.PropertyChanged += Item_PropertyChanged;
                observedItems.Add(observed);
            }
            if (adapter.GetIsExpanded(this, item))
            {
                foreach (var child in GetObservedChildren(adapter, item).Reverse())
                {
                    stack.Push((child, itemLevel + 1));
                }
            }
        }
    }

    /// <summary>
    /// True when the filter includes <paramref name="item"/> or one of the descendants it already
    /// has, so that the path to every match stays shown (results are kept in <paramref name="included"/>).
    /// </summary>
    private bool IsIncluded(TreeListBoxItemAdapter adapter, IDataFilter filter, object item, Dictionary<object, bool> included)
    {
        var stack = new Stack<(object Item, bool ChildrenDone)>([(item, false)]);
        while (stack.Count > 0)
        {
            var (current, childrenDone) = stack.Pop();
            if (included.ContainsKey(current))
            {
                continue;
            }
            var children = adapter.GetExistingChildren(this, current)?.Cast<object>().ToList() ?? [];
            if (filter.Filter(current, null) is not DataFilterResult.Excluded)
            {
                included[current] = true;
            }
            else if (childrenDone)
            {
                included[current] = children.Any(c => included.GetValueOrDefault(c));
            }
            else
            {
                stack.Push((current, true));
                foreach (var child in children)
                {
                    stack.Push((child, false));
                }
            }
        }
        return included[item];
    }

    private IEnumerable<object> GetObservedChildren(TreeListBoxItemAdapter adapter, object item)
    {
        var children = adapter.GetChildren(this, item);
        if (children is INotifyCollectionChanged collection)
        {
            collection.CollectionChanged += Tree_CollectionChanged;
            observedCollections.Add(collection);
        }
        return children?.Cast<object>().ToList() ?? [];
    }

    /// <summary>The items from <paramref name="root"/> down to <paramref name="item"/> (breadth first, without recursion), or null.</summary>
    private List<object>? FindPath(TreeListBoxItemAdapter adapter, object root, object item)
    {
        var parents = new Dictionary<object, object?>(ReferenceEqualityComparer.Instance) { [root] = null };
        var queue = new Queue<object>([root]);
        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            if (Equals(current, item))
            {
                var path = new List<object>();
                for (object? node = current; node is not null; node = parents[node])
                {
                    path.Insert(0, node);
                }
                return path;
            }
            foreach (var child in adapter.GetExistingChildren(this, current)?.Cast<object>() ?? [])
            {
                if (parents.TryAdd(child, current))
                {
                    queue.Enqueue(child);
                }
            }
        }
        return null;
    }

    private void Tree_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => InvalidateRows();

    private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == ItemAdapter?.IsExpandedPath)
        {
            InvalidateRows();
        }
    }

    private void InvalidateRows()
    {
        if (!isRefreshPending)
        {
            isRefreshPending = true;
            Dispatcher.BeginInvoke(Refresh, DispatcherPriority.Background);
        }
    }

    private static void OnTreeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((TreeListBox)d).Refresh();

    private static void OnDataFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var control = (TreeListBox)d;
        if (e.OldValue is IDataFilter oldFilter)
        {
            oldFilter.FilterChanged -= control.DataFilter_FilterChanged;
        }
        if (e.NewValue is IDataFilter newFilter)
        {
            newFilter.FilterChanged += control.DataFilter_FilterChanged;
        }
        control.ApplyFilter();
    }

    private void DataFilter_FilterChanged(object? sender, EventArgs e) => ApplyFilter();

    private void ApplyFilter()
    {
        Refresh();
        RaiseEvent(new RoutedEventArgs(FilterAppliedEvent, this));
    }

    /// <summary>One row: a tree item and its depth.</summary>
    internal sealed record Row(object Item, int Level);
}
