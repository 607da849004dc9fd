/*
 * Creates a new-session command for a session state and runs the new operation asynchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionNewService
{
    ICommand CreateNewCommand(ISessionState state);

    Task<SessionOperationResult> NewAsync(ISessionState state, CancellationToken cancellationToken = default);
}
