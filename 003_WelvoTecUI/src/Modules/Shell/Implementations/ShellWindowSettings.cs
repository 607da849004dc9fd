/*
 * Shell window settings that give the base class 1366, 768 and a maximized state as defaults.
 */
using System.Windows;

namespace WelvoTec.UI.Modules.Shell.Implementations;

using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Shell.Interfaces;

internal class ShellWindowSettings : WindowSettings, IShellWindowSettings {
	public ShellWindowSettings()
		: base(1366, 768, WindowState.Maximized) {
	}
}
