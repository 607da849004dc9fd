// Stand-in for ActiproSoftware's overlay pane event arguments.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class OverlayPaneEventArgs(FrameworkElement pane) : EventArgs
{
    public FrameworkElement Pane { get; } = pane;
}
