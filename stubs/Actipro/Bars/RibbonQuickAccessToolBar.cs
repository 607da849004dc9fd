// Stand-in for ActiproSoftware's quick access toolbar.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Bars;

public class RibbonQuickAccessToolBar : ToolBar
{
}
