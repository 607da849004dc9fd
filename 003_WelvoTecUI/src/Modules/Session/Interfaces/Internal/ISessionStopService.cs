/*
 * A stop service for a session state that creates a stop command, stops a session, and offers
 * TryStopAsync with a confirm flag.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionStopService
{
    ICommand CreateStopCommand(ISessionState state);

    Task<SessionOperationResult> StopAsync(ISessionState state, CancellationToken cancellationToken = default);
    Task<SessionOperationResult> TryStopAsync(ISessionState state, bool confirm,
        CancellationToken cancellationToken = default);

}
