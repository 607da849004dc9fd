// Stand-in for ActiproSoftware's event arguments naming several docking windows.
namespace ActiproSoftware.Windows.Controls.Docking;

public class DockingWindowsEventArgs(IEnumerable<DockingWindow> windows) : EventArgs
{
    public IReadOnlyList<DockingWindow> Windows { get; } = [.. windows];
}
