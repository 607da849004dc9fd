/*
 * Abstract service-process form settings type that adds no members to SessionFormSettings;
 * ServiceProcessSessionForm takes it as its settings.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess;

internal abstract class ServiceProcessSessionFormSettings : SessionFormSettings, IServiceProcessSessionFormSettings, ISessionFormSettings
{
}
