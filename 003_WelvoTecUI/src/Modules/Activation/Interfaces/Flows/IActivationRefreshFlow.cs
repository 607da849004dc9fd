/*
 * Declares an asynchronous, cancellable refresh of the activation that reports its outcome as a
 * bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal interface IActivationRefreshFlow
{
    Task<bool> RefreshActivationAsync(CancellationToken cancellationToken = default);
}
