// Stand-in for ActiproSoftware's DockingWindow: a titled window of a DockSite, shown as a tab
// of the dock site while open.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking;

public abstract class DockingWindow : TabItem
{
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        nameof(Title), typeof(string), typeof(DockingWindow), new PropertyMetadata(null, (d, e) => ((DockingWindow)d).Header = e.NewValue));

    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
        nameof(IsOpen), typeof(bool), typeof(DockingWindow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

    public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
        nameof(State), typeof(DockingWindowState), typeof(DockingWindow), new FrameworkPropertyMetadata(DockingWindowState.Docked, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty SerializationIdProperty = DependencyProperty.Register(
        nameof(SerializationId), typeof(string), typeof(DockingWindow), new PropertyMetadata(null));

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

    /// <summary>The dock site the window is registered with, or null.</summary>
    public DockSite? DockSite { get; internal set; }

    /// <summary>Closes the window and removes it from its dock site.</summary>
    public void Destroy()
    {
        IsOpen = false;
        DockSite?.Unregister(this);
    }

    private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var window = (DockingWindow)d;
        window.DockSite?.OnWindowIsOpenChanged(window);
    }
}
