/*
 * Observable holder for the shell's ribbon and thread selector control; the generated properties
 * raise change notifications when either is replaced.
 */
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Bars;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.Shell.Interfaces;

namespace WelvoTec.UI.Modules.Shell.Implementations;

partial class ShellRegions : ObservableObject, IShellRegions
{
	[ObservableProperty]
	private ActiproSoftware.Windows.Controls.Bars.Ribbon? ribbon;

	[ObservableProperty]
	private Control? threadSelector;
}
