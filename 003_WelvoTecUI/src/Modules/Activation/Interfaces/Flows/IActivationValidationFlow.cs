/*
 * Declares two asynchronous checks that each return a bool. One checks the current activation and
 * takes a refresh switch. The other checks a supplied ActivationToken.
 */
using WelvoTec.Web.Client.Licensing;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal interface IActivationValidationFlow
{
    Task<bool> ValidateActivationAsync(
        bool refresh,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// The mode chooses Normal or Import checking for the given token.
    /// </summary>
    Task<bool> ValidateTokenAsync(
        ActivationToken token,
        TokenValidationMode mode,
        CancellationToken cancellationToken = default);
}
