/*
 * Init-only bundle that passes the environment variable service to process session forms; the
 * required modifier makes object initializers set it.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using IEnvironmentVariableService = WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables.IEnvironmentVariableService;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process;

internal class ProcessSessionFormDependencies : IProcessSessionFormDependencies {

	public required IEnvironmentVariableService EnvironmentVariableService { get; init; }

}
