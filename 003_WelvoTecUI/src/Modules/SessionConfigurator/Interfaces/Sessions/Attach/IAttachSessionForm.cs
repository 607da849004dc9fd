namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

/// <summary>
/// Base for session forms that attach to running processes.
/// </summary>
internal interface IAttachSessionForm : ISessionForm;
