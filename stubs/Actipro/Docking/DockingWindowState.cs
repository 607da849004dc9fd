// Stand-in for ActiproSoftware's docking window state.
namespace ActiproSoftware.Windows.Controls.Docking;

public enum DockingWindowState
{
    Docked,
    Floating,
    Document
}
