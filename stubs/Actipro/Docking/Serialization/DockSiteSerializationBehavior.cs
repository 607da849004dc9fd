// Stand-in for ActiproSoftware's dock site serialization behaviour.
namespace ActiproSoftware.Windows.Controls.Docking.Serialization;

public enum DockSiteSerializationBehavior
{
    ToolWindowsOnly
}
