// Stand-in for ActiproSoftware's ToolWindow: a docking window that docks at DefaultDockSide.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Docking;

public class ToolWindow : DockingWindow
{
    public static readonly DependencyProperty DefaultDockSideProperty = DependencyProperty.Register(
        nameof(DefaultDockSide), typeof(Side), typeof(ToolWindow), new PropertyMetadata(Side.Right, (d, e) => ((ToolWindow)d).DockSite?.UpdateWindowPlacement((ToolWindow)d, ((ToolWindow)d).IsOpen)));

    public Side DefaultDockSide
    {
        get => (Side)GetValue(DefaultDockSideProperty);
        set => SetValue(DefaultDockSideProperty, value);
    }
}
