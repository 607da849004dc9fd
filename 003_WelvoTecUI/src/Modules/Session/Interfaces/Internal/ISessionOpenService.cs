/*
 * Creates an open command for a session state and opens a session asynchronously, optionally from
 * a given file path.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionOpenService
{
    ICommand CreateOpenCommand(ISessionState state);

    Task<SessionOperationResult> OpenAsync(ISessionState state, string? filePath = null,
        CancellationToken cancellationToken = default);
}
