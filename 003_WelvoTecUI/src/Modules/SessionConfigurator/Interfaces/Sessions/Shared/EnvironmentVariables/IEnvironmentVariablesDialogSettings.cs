using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

/// <summary>
/// Size and position of the environment variables dialog.
/// </summary>
internal interface IEnvironmentVariablesDialogSettings : IDialogSettings;
