// Stand-in for ActiproSoftware's event arguments raised when a docking window's layout is restored.
namespace ActiproSoftware.Windows.Controls.Docking.Serialization;

public class DockingWindowDeserializingEventArgs(DockingWindow window) : EventArgs
{
    public DockingWindow Window { get; } = window ?? throw new ArgumentNullException(nameof(window));
}
