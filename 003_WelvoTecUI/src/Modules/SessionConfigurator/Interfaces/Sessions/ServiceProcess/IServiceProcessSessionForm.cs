/*
 * Base session form for services, adding a nullable service timeout in seconds.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;

internal interface IServiceProcessSessionForm : ISessionForm
{
  int? ServiceTimeoutSeconds { get; set; }
}
