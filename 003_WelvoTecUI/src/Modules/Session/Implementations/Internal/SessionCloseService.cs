/*
 * Closes a session's open profiling results. It offers a UI command that runs the close under the
 * session lock, and a lock-free TryCloseAsync for callers that already hold that lock. A close
 * first stops a running profiler. For temporary results it then asks whether to save and hands off
 * to the save service. Only after those steps does it dispose the database source and clear it
 * from the state; any step that does not succeed returns its result and leaves the source open.
 */
namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

using System.Windows;
using System.Windows.Input;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

internal class SessionCloseService : ISessionCloseService
{
    private readonly IMessageBoxService messageBoxService;

    public SessionCloseService(IMessageBoxService messageBoxService)
    {
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
    }

    public ICommand CreateCloseCommand(ISessionState state)
    {
        ArgumentNullException.ThrowIfNull(state);

        // The command is enabled only while the session lock is free and results are open.
        // Observing both properties re-evaluates this when either changes, so the command greys
        // out as soon as another operation takes the lock.
        return CommandHelper.CreateCommand(() => CloseAsync(state) ,() => state.Lock.IsLocked == false && state.DatabaseSource != null).ObservesProperty(state, state => state.Lock.IsLocked).ObservesProperty(state, state => state.DatabaseSource);
    }

    public async Task<SessionOperationResult> CloseAsync(ISessionState state, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        // The lock is held for the whole close. TryCloseAsync takes no lock itself, so callers
        // that already hold it, such as the open service, call TryCloseAsync directly instead of
        // this method.
        using var _ = await state.Lock.LockAsync(cancellationToken);
        return await TryCloseAsync(state, cancellationToken);
    }

    public async Task<SessionOperationResult> TryCloseAsync(ISessionState state, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        // Having nothing open counts as a successful close, so callers can treat an empty session
        // like a closed one.
        if (state.DatabaseSource == null)
            return SessionOperationResult.Succeeded;

        if (state.ProfilerSession != null)
        {
            // The user confirms stopping the running profiler before the file is disposed. Any
            // result other than success aborts the close and leaves the file open.
            var stopResult = await state.StopService.TryStopAsync(state, confirm: true, cancellationToken);
            if (stopResult != SessionOperationResult.Succeeded)
                return stopResult;
        }

        if (state.DatabaseSource.IsTemporary)
        {
            var mboxResult = await messageBoxService.ShowMessageBoxAsync(Strings.SaveQuestion, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
            // No matches neither case and falls through, so the temporary results are disposed
            // without saving; for SessionDatabaseSource, disposal deletes the temporary file.
            switch (mboxResult)
            {
                case MessageBoxResult.Cancel:
                    return SessionOperationResult.Canceled;
                case MessageBoxResult.Yes:
                    // For temporary results, a save with saveAs false still opens a file picker. A
                    // canceled or failed save aborts the close.
                    var saveResult = await state.SaveService.TrySaveAsync(state, saveAs: false, cancellationToken);
                    if (saveResult != SessionOperationResult.Succeeded)
                        return saveResult;
                    break;
            }
        }

        await state.DatabaseSource.DisposeAsync();
        // Clearing the property after disposal lets observers, such as the commands' can-execute
        // checks, see that no results are open.
        state.DatabaseSource = null;
        return SessionOperationResult.Succeeded;
    }
}
