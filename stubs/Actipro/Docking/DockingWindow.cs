// Stand-in for ActiproSoftware's DockingWindow: a titled window of a DockSite, shown as a tab of
// the dock site while open; its tab header has a close button when CanClose.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Controls.Docking;

public abstract class DockingWindow : TabItem
{
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        nameof(Title), typeof(string), typeof(DockingWindow), new PropertyMetadata(null));

    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
        nameof(IsOpen), typeof(bool), typeof(DockingWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLayoutPropertyChanged));

    public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
        nameof(State), typeof(DockingWindowState), typeof(DockingWindow), new FrameworkPropertyMetadata(DockingWindowState.Docked, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLayoutPropertyChanged));

    public static readonly DependencyProperty SerializationIdProperty = DependencyProperty.Register(
        nameof(SerializationId), typeof(string), typeof(DockingWindow), new PropertyMetadata(null));

    public static readonly DependencyProperty CanCloseProperty = DependencyProperty.Register(
        nameof(CanClose), typeof(bool), typeof(DockingWindow), new PropertyMetadata(true));

    public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
        nameof(IsActive), typeof(bool), typeof(DockingWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsActiveChanged));

    public static readonly DependencyProperty WindowGroupNameProperty = DependencyProperty.Register(
        nameof(WindowGroupName), typeof(string), typeof(DockingWindow), new PropertyMetadata(null, OnLayoutPropertyChanged));

    protected DockingWindow()
    {
        var title = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        title.SetBinding(TextBlock.TextProperty, new Binding(nameof(Title)) { Source = this });
        var close = new Button { Content = "\u00D7", Padding = new Thickness(3, 0, 3, 0), Margin = new Thickness(4, 0, 0, 0), Focusable = false };
        close.SetBinding(VisibilityProperty, new Binding(nameof(CanClose)) { Source = this, Converter = new BooleanToVisibilityConverter() });
        close.Click += (s, e) => SetCurrentValue(IsOpenProperty, false);
        var header = new StackPanel { Orientation = Orientation.Horizontal };
        header.Children.Add(title);
        header.Children.Add(close);
        Header = header;
    }

    public string? Title
    {
        get => (string?)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public bool IsOpen
    {
        get => (bool)GetValue(IsOpenProperty);
        set => SetValue(IsOpenProperty, value);
    }

    public DockingWindowState State
    {
        get => (DockingWindowState)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    public string? SerializationId
    {
        get => (string?)GetValue(SerializationIdProperty);
        set => SetValue(SerializationIdProperty, value);
    }

    public bool CanClose
    {
        get => (bool)GetValue(CanCloseProperty);
        set => SetValue(CanCloseProperty, value);
    }

    /// <summary>The one window of the dock site whose tab was selected last; setting it opens the window and selects its tab.</summary>
    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    /// <summary>Windows with the same group name share one tab group.</summary>
    public string? WindowGroupName
    {
        get => (string?)GetValue(WindowGroupNameProperty);
        set => SetValue(WindowGroupNameProperty, value);
    }

    /// <summary>The dock site the window is registered with, or null.</summary>
    public DockSite? DockSite { get; internal set; }

    /// <summary>Closes the window and removes it from its dock site.</summary>
    public void Destroy()
    {
        SetCurrentValue(IsOpenProperty, false);
        DockSite?.Unregister(this);
    }

    protected override void OnSelected(RoutedEventArgs e)
    {
        base.OnSelected(e);
        SetCurrentValue(IsActiveProperty, true);
    }

    private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue)
        {
            ((DockingWindow)d).DockSite?.Activate((DockingWindow)d);
        }
    }

    private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var window = (DockingWindow)d;
        window.DockSite?.UpdateWindowPlacement(window, wasOpen: e.Property == IsOpenProperty ? (bool)e.OldValue : window.IsOpen);
    }
}
