// Stand-in for ActiproSoftware's ToolWindow.
namespace ActiproSoftware.Windows.Controls.Docking;

public class ToolWindow : DockingWindow
{
}
