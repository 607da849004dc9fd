// Stand-in for ActiproSoftware's DockSite: makes a ToolWindow for each item of ToolItemsSource
// (the item is the window's DataContext and Content, ToolItemContainerStyle styles it) and shows
// the open windows as tabs.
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

    private readonly ObservableCollection<ToolWindow> toolWindows = [];
    private readonly TabControl tabs = new();

    public DockSite()
    {
        ToolWindows = new ReadOnlyObservableCollection<ToolWindow>(toolWindows);
        Template = new ControlTemplate(typeof(DockSite)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) };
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
            presenter.Content = tabs;
        }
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
            OnWindowIsOpenChanged(window);
        }
    }

    internal void Unregister(DockingWindow window)
    {
        tabs.Items.Remove(window);
        if (window is ToolWindow toolWindow && toolWindows.Remove(toolWindow))
        {
            WindowUnregistered?.Invoke(this, new DockingWindowEventArgs(window));
            window.DockSite = null;
        }
    }

    internal void OnWindowIsOpenChanged(DockingWindow window)
    {
        if (window.IsOpen && !tabs.Items.Contains(window))
        {
            tabs.Items.Add(window);
            tabs.SelectedItem = window;
        }
        else if (!window.IsOpen && tabs.Items.Contains(window))
        {
            tabs.Items.Remove(window);
            WindowsClosed?.Invoke(this, new DockingWindowsEventArgs([window]));
        }
    }
}
