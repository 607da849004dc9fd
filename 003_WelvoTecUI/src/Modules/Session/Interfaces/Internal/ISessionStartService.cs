/*
 * A start service for a session state that creates a start command, starts a session, and offers
 * TryStartAsync, which takes explicit profiler session options.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using WelvoTec.Foundation.Session;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionStartService
{
    ICommand CreateStartCommand(ISessionState state);

    Task<SessionOperationResult> StartAsync(ISessionState state, CancellationToken cancellationToken = default);
    Task<SessionOperationResult> TryStartAsync(ISessionState state, ProfilerSessionOptions sessionOptions,
        CancellationToken cancellationToken = default);
}
