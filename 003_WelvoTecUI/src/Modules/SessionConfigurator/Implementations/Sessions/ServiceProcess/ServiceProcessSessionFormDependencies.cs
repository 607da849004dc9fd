/*
 * Implements the service-process form dependencies interface with no members;
 * ServiceProcessSessionForm only checks it for null.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;
using WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess;

internal class ServiceProcessSessionFormDependencies : IServiceProcessSessionFormDependencies
{
}
