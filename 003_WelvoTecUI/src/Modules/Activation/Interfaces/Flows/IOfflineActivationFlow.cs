/*
 * Declares offline activation from a license key that may be null, returning a bool
 * asynchronously.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal interface IOfflineActivationFlow
{
    Task<bool> ActivateOfflineAsync(
        string? licenseKey,
        CancellationToken cancellationToken = default);
}
