/*
 * Declares asynchronous deactivation of one activation by its id, with a quiet flag and a bool
 * outcome.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal interface IOnlineDeactivationFlow
{
    Task<bool> DeactivateAsync(
        string activationId,
        bool quiet,
        CancellationToken cancellationToken = default);
}
