/*
 * Stores the shell's dock layout as a nullable, user-scoped string under the key DockSiteLayout.
 */
using System.Configuration;

namespace WelvoTec.UI.Modules.Shell.Implementations;

using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Shell.Interfaces;

internal class ShellViewSettings : ApplicationSettings, IShellViewSettings {
	[UserScopedSetting]
	public string? DockSiteLayout {
		get { return ((string?)(this["DockSiteLayout"])); }
		set { this["DockSiteLayout"] = value; }
	}
}
