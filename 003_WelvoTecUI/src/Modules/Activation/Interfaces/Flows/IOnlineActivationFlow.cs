/*
 * Declares online activation from a license key that may be null; the result is one of the three
 * OnlineActivationResult values.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal interface IOnlineActivationFlow
{
    Task<OnlineActivationResult> ActivateOnlineAsync(
        string? licenseKey,
        CancellationToken cancellationToken = default);
}
