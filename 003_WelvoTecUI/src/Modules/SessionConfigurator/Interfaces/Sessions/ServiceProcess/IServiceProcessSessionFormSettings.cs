namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;

/// <summary>
/// Saved settings of the service session forms.
/// </summary>
internal interface IServiceProcessSessionFormSettings : ISessionFormSettings;
