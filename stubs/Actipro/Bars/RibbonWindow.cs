// Stand-in for ActiproSoftware's RibbonWindow: a plain window that hosts a ribbon.
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Bars;

public class RibbonWindow : Window
{
}
