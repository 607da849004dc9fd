/*
 * Holds the shell's ribbon and thread selector controls; both are settable and may be null.
 */
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Bars;

namespace WelvoTec.UI.Modules.Shell.Interfaces;

internal interface IShellRegions
{
  ActiproSoftware.Windows.Controls.Bars.Ribbon? Ribbon { get; set; }
  Control? ThreadSelector { get; set; }
}
