/*
 * Dependencies for process session forms; its one member is the environment variable service.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;

internal interface IProcessSessionFormDependencies
{
  IEnvironmentVariableService EnvironmentVariableService { get; }
}
