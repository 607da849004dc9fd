/*
 * Declares an asynchronous, cancellable activation import that reports success as a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal interface IActivationImportFlow
{
    Task<bool> ImportActivationAsync(CancellationToken cancellationToken = default);
}
