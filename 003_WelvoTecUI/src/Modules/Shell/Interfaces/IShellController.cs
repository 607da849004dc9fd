/*
 * Opens the shell asynchronously; the cancellation token defaults to none.
 */
namespace WelvoTec.UI.Modules.Shell.Interfaces;

internal interface IShellController
{
  Task OpenShellAsync(CancellationToken cancellationToken = default);
}
