// Stand-in for ActiproSoftware's bar control service: defaults shared by bar controls.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Bars;

public static class BarControlService
{
    public static StretchDirection DefaultImageStretchDirection { get; set; } = StretchDirection.DownOnly;
}
