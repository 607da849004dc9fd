/*
 * Takes a sequence of environment variables and asynchronously returns an edited array, or null.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

internal interface IEnvironmentVariableService
{
  Task<IEnvironmentVariable[]?> EditEnvironmentVariablesAsync(IEnumerable<IEnvironmentVariable> environmentVariables, CancellationToken cancellationToken = default);
}
