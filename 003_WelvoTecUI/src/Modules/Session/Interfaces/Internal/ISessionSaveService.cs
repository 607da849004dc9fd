/*
 * A save service for a session state, where the saveAs flag chooses between save and save as for
 * the command, for SaveAsync and for TrySaveAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionSaveService
{
    ICommand CreateSaveCommand(ISessionState state, bool saveAs);

    Task<SessionOperationResult> SaveAsync(ISessionState state, bool saveAs,
        CancellationToken cancellationToken = default);
    Task<SessionOperationResult> TrySaveAsync(ISessionState state, bool saveAs,
        CancellationToken cancellationToken = default);
}
