/*
 * Immutable pair of a Windows service's internal name and display name, both required to be
 * non-null. The selector sorts by display name and matches by service name.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess.Service;

internal class ServiceItem : IServiceItem {

	public ServiceItem(string serviceName, string displayName) {
		this.ServiceName = serviceName ?? throw new ArgumentNullException(nameof(serviceName));
		this.DisplayName = displayName ?? throw new ArgumentNullException(nameof(displayName));
	}

	public string ServiceName { get; }

	public string DisplayName { get; }

}
