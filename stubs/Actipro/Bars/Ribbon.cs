// Stand-in for ActiproSoftware's Ribbon: a tab control whose tabs are RibbonTabItems.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Bars;

public class Ribbon : TabControl
{
}
