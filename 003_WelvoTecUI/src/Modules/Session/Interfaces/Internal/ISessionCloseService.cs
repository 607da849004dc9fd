/*
 * A close service that acts on a session state: it builds a close command and offers CloseAsync
 * and TryCloseAsync, each of which returns an operation result.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionCloseService
{
    ICommand CreateCloseCommand(ISessionState state);

    Task<SessionOperationResult> CloseAsync(ISessionState state, CancellationToken cancellationToken = default);
    Task<SessionOperationResult> TryCloseAsync(ISessionState state, CancellationToken cancellationToken = default);
}
