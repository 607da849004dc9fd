using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

/// <summary>
/// Size and position of the session configurator dialog.
/// </summary>
internal interface ISessionConfiguratorDialogSettings : IDialogSettings;
