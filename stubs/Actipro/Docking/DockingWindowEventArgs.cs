// Stand-in for ActiproSoftware's docking window event arguments.
namespace ActiproSoftware.Windows.Controls.Docking;

public class DockingWindowEventArgs(DockingWindow window) : EventArgs
{
    public DockingWindow Window { get; } = window ?? throw new ArgumentNullException(nameof(window));
}
