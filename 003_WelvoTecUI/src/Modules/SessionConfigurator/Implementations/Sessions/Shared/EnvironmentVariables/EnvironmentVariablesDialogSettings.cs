/*
 * Supplies dialog settings for the environment variables dialog by passing two fixed values, 550
 * and 400, to the DialogSettings base.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;

internal class EnvironmentVariablesDialogSettings : DialogSettings, IEnvironmentVariablesDialogSettings
{
	public EnvironmentVariablesDialogSettings()
		: base(550.0, 400.0)
	{
	}
}
