/*
 * User-scoped settings for the service form. The recent-arguments list is created on first access
 * and stored under its property name.
 */
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;
using System.Configuration;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess.Service;

internal class ServiceSessionFormSettings : ServiceProcessSessionFormSettings, IServiceSessionFormSettings {

	[UserScopedSetting]
	public BindableCollection<string> RecentArguments => this.GetOrCreateValue<BindableCollection<string>>(nameof(RecentArguments));

}
