namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;

/// <summary>
/// Saved settings of the session forms that launch a process.
/// </summary>
internal interface IProcessSessionFormSettings : ISessionFormSettings;
