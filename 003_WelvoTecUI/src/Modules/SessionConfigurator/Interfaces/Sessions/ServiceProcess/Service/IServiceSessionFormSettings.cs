/*
 * Settings for the service session form, adding a bindable collection of recent arguments to the
 * service process settings.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

internal interface IServiceSessionFormSettings : IServiceProcessSessionFormSettings
{
  BindableCollection<string> RecentArguments { get; }
}
