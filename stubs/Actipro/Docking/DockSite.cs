// Stand-in for ActiproSoftware's DockSite: makes a ToolWindow for each item of ToolItemsSource
// (the item is the window's DataContext and Content, ToolItemContainerStyle styles it) and shows
// each open window as a tab: document and floating windows in the middle, docked ones in a tab
// group at their DefaultDockSide (or with the open windows of their WindowGroupName); splitters
// size the groups, and an empty group takes no room.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking;

public class DockSite : Control
{
    public static readonly DependencyProperty ToolItemsSourceProperty = DependencyProperty.Register(
        nameof(ToolItemsSource), typeof(IEnumerable), typeof(DockSite), new PropertyMetadata(null, OnToolItemsSourceChanged));

    public static readonly DependencyProperty ToolItemContainerStyleProperty = DependencyProperty.Register(
        nameof(ToolItemContainerStyle), typeof(Style), typeof(DockSite), new PropertyMetadata(null));

    private static readonly GridLength SideSize = new(250);

    private readonly ObservableCollection<ToolWindow> toolWindows = [];
    private readonly Grid layout = new();
    private readonly TabControl documents = new();
    private readonly Dictionary<Side, TabControl> sides = [];

    public DockSite()
    {
        ToolWindows = new ReadOnlyObservableCollection<ToolWindow>(toolWindows);
        Template = new ControlTemplate(typeof(DockSite)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) };

        // A 5 x 5 grid: side groups in rows/columns 0 and 4, splitters in 1 and 3, documents in the middle.
        for (var i = 0; i < 5; i++)
        {
            layout.RowDefinitions.Add(new RowDefinition { Height = i == 2 ? new GridLength(1, GridUnitType.Star) : new GridLength(0) });
            layout.ColumnDefinitions.Add(new ColumnDefinition { Width = i == 2 ? new GridLength(1, GridUnitType.Star) : new GridLength(0) });
        }
        Place(documents, 2, 2, 1, 1);
        AddSide(Side.Top, 0, 0, 1, 5, new GridSplitter { Height = 4, HorizontalAlignment = HorizontalAlignment.Stretch }, 1, 0, 1, 5);
        AddSide(Side.Bottom, 4, 0, 1, 5, new GridSplitter { Height = 4, HorizontalAlignment = HorizontalAlignment.Stretch }, 3, 0, 1, 5);
        AddSide(Side.Left, 2, 0, 1, 1, new GridSplitter { Width = 4, VerticalAlignment = VerticalAlignment.Stretch }, 2, 1, 1, 1);
        AddSide(Side.Right, 2, 4, 1, 1, new GridSplitter { Width = 4, VerticalAlignment = VerticalAlignment.Stretch }, 2, 3, 1, 1);
    }

    public event EventHandler<DockingWindowEventArgs>? WindowRegistered;

    public event EventHandler<DockingWindowEventArgs>? WindowUnregistered;

    public event EventHandler<DockingWindowsEventArgs>? WindowsClosed;

    public IEnumerable? ToolItemsSource
    {
        get => (IEnumerable?)GetValue(ToolItemsSourceProperty);
        set => SetValue(ToolItemsSourceProperty, value);
    }

    public Style? ToolItemContainerStyle
    {
        get => (Style?)GetValue(ToolItemContainerStyleProperty);
        set => SetValue(ToolItemContainerStyleProperty, value);
    }

    public ReadOnlyObservableCollection<ToolWindow> ToolWindows { get; }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (VisualChildrenCount > 0 && GetVisualChild(0) is ContentPresenter presenter)
        {
            presenter.Content = layout;
        }
    }

    internal void Unregister(DockingWindow window)
    {
        Remove(window);
        if (window is ToolWindow toolWindow && toolWindows.Remove(toolWindow))
        {
            WindowUnregistered?.Invoke(this, new DockingWindowEventArgs(window));
            window.DockSite = null;
        }
    }

    /// <summary>Opens the window, selects its tab and makes every other window inactive.</summary>
    internal void Activate(DockingWindow window)
    {
        foreach (var other in toolWindows.Where(w => w != window))
        {
            other.SetCurrentValue(DockingWindow.IsActiveProperty, false);
        }
        window.SetCurrentValue(DockingWindow.IsOpenProperty, true);
        if (ItemsControl.ItemsControlFromItemContainer(window) is TabControl group)
        {
            group.SelectedItem = window;
        }
    }

    /// <summary>Moves the window to the tab group it belongs in, or out of the layout when it is closed.</summary>
    internal void UpdateWindowPlacement(DockingWindow window, bool wasOpen)
    {
        Remove(window);
        if (window.IsOpen)
        {
            var group = GetGroup(window);
            group.Items.Add(window);
            group.SelectedItem = window;
            UpdateSizes();
        }
        else if (wasOpen)
        {
            window.SetCurrentValue(DockingWindow.IsActiveProperty, false);
            WindowsClosed?.Invoke(this, new DockingWindowsEventArgs([window]));
        }
    }

    private TabControl GetGroup(DockingWindow window)
    {
        // Floating windows become tabs of the middle group in this stub, whereas Actipro shows a
        // floating window in a separate window of its own.
        if (window.State is DockingWindowState.Document or DockingWindowState.Floating)
        {
            return documents;
        }
        if (!string.IsNullOrEmpty(window.WindowGroupName)
            && sides.Values.FirstOrDefault(g => g.Items.OfType<DockingWindow>().Any(w => w.WindowGroupName == window.WindowGroupName)) is { } group)
        {
            return group;
        }
        return sides[window is ToolWindow toolWindow ? toolWindow.DefaultDockSide : Side.Right];
    }

    private void Remove(DockingWindow window)
    {
        if (ItemsControl.ItemsControlFromItemContainer(window) is TabControl group)
        {
            group.Items.Remove(window);
            UpdateSizes();
        }
    }

    private void UpdateSizes()
    {
        foreach (var (side, group) in sides)
        {
            var isUsed = group.Items.Count > 0;
            var (size, splitter) = side switch
            {
                Side.Top => (layout.RowDefinitions[0], layout.RowDefinitions[1]),
                Side.Bottom => (layout.RowDefinitions[4], layout.RowDefinitions[3]),
                Side.Left => ((DefinitionBase)layout.ColumnDefinitions[0], (DefinitionBase)layout.ColumnDefinitions[1]),
                _ => (layout.ColumnDefinitions[4], layout.ColumnDefinitions[3])
            };
            SetSize(size, isUsed ? (GetSize(size).Value > 0 ? GetSize(size) : SideSize) : new GridLength(0));
            SetSize(splitter, isUsed ? GridLength.Auto : new GridLength(0));
        }
    }

    private static GridLength GetSize(DefinitionBase definition) => definition is RowDefinition row ? row.Height : ((ColumnDefinition)definition).Width;

    private static void SetSize(DefinitionBase definition, GridLength size)
    {
        if (definition is RowDefinition row)
        {
            row.Height = size;
        }
        else
        {
            ((ColumnDefinition)definition).Width = size;
        }
    }

    private void AddSide(Side side, int row, int column, int rowSpan, int columnSpan, GridSplitter splitter, int splitterRow, int splitterColumn, int splitterRowSpan, int splitterColumnSpan)
    {
        var group = new TabControl { TabStripPlacement = side == Side.Top ? Dock.Top : Dock.Bottom };
        sides[side] = group;
        Place(group, row, column, rowSpan, columnSpan);
        splitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
        Place(splitter, splitterRow, splitterColumn, splitterRowSpan, splitterColumnSpan);
    }

    private void Place(UIElement element, int row, int column, int rowSpan, int columnSpan)
    {
        Grid.SetRow(element, row);
        Grid.SetColumn(element, column);
        Grid.SetRowSpan(element, rowSpan);
        Grid.SetColumnSpan(element, columnSpan);
        layout.Children.Add(element);
    }

    private static void OnToolItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var dockSite = (DockSite)d;
        if (e.OldValue is INotifyCollectionChanged oldItems)
        {
            oldItems.CollectionChanged -= dockSite.ToolItems_CollectionChanged;
        }
        if (e.NewValue is INotifyCollectionChanged newItems)
        {
            newItems.CollectionChanged += dockSite.ToolItems_CollectionChanged;
        }
        dockSite.SyncToolWindows();
    }

    private void ToolItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => SyncToolWindows();

    private void SyncToolWindows()
    {
        var items = ToolItemsSource?.Cast<object>().ToList() ?? [];
        foreach (var window in toolWindows.Where(w => !items.Contains(w.DataContext)).ToList())
        {
            Unregister(window);
        }
        foreach (var item in items.Where(i => toolWindows.All(w => w.DataContext != i)))
        {
            var window = new ToolWindow { DataContext = item, Content = item, Style = ToolItemContainerStyle, DockSite = this };
            toolWindows.Add(window);
            WindowRegistered?.Invoke(this, new DockingWindowEventArgs(window));
            UpdateWindowPlacement(window, wasOpen: false);
        }
    }
}
