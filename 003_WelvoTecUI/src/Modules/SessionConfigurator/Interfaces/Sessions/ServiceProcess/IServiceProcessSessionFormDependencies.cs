namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;

/// <summary>
/// Services a service session form needs; none beyond the shared ones yet.
/// </summary>
internal interface IServiceProcessSessionFormDependencies;
