/*
 * Loads the activation token asynchronously; the call can be cancelled through its token.
 */
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Interfaces;

internal interface IActivationLoader
{
    Task<ActivationToken> GetActivationAsync(CancellationToken cancellationToken = default);
}
