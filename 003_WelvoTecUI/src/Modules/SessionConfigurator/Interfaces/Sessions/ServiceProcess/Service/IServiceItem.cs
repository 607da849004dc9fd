/*
 * One service entry with a service name and a display name.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

internal interface IServiceItem
{
  string ServiceName { get; }
  string DisplayName { get; }
}
