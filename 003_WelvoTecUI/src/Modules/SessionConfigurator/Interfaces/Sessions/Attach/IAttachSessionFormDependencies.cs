namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

/// <summary>
/// Services an attach session form needs; none beyond the shared ones yet.
/// </summary>
internal interface IAttachSessionFormDependencies;
