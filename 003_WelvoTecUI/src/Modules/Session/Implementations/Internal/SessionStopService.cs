/*
 * Stops a running profiler session held in an ISessionState and also offers stopping as a command.
 * CreateStopCommand wraps StopAsync, which takes the state's lock and then calls TryStopAsync
 * without asking the user. TryStopAsync takes no lock itself, so a caller that already holds it
 * can call it directly, with confirm set if needed. Stopping stops and disposes the session under
 * a progress indicator, clears it from the state, marks the database source completed and sends a
 * tracking event.
 */
using System.Windows;
using System.Windows.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;
using WelvoTec.Web.Client.Tracking;

namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

internal class SessionStopService : ISessionStopService
{
    private readonly IMessageBoxService messageBoxService;
    private readonly IProgressService progressService;
    private readonly ITrackingService trackingService;
    private readonly ISessionSettings sessionSettings;

    public SessionStopService(IMessageBoxService messageBoxService, IProgressService progressService, ITrackingService trackingService, ISessionSettings sessionSettings)
    {
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
        this.trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
        this.sessionSettings = sessionSettings ?? throw new ArgumentNullException(nameof(sessionSettings));
    }

    public ICommand CreateStopCommand(ISessionState state)
    {
        ArgumentNullException.ThrowIfNull(state);

        // The command can run only while nobody holds the lock and a session exists; these are the
        // two properties the command is set to observe.
        return CommandHelper.CreateCommand(() => StopAsync(state),
                                           () => !state.Lock.IsLocked && state.ProfilerSession is not null)
                    .ObservesProperty(state, s => s.Lock.IsLocked)
                    .ObservesProperty(state, s => s.ProfilerSession);
    }

    public async Task<SessionOperationResult> StopAsync(ISessionState state, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        using (await state.Lock.LockAsync(cancellationToken))
        {
            return await TryStopAsync(state, false, cancellationToken);
        }
    }

    public async Task<SessionOperationResult> TryStopAsync(ISessionState state, bool confirm, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        // With no session there is nothing to stop, so this counts as success rather than an
        // error.
        if (state.ProfilerSession is null)
            return SessionOperationResult.Succeeded;

        if (confirm)
        {
            // Only Cancel aborts; OK goes on to stop the session.
            if (await messageBoxService.ShowMessageBoxAsync(Strings.RunningSessionWillBeStopped, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                return SessionOperationResult.Canceled;
        }

        using (progressService.ShowProgress(Strings.StoppingProfilingEllipsis))
        {
            await state.ProfilerSession.StopAsync(cancellationToken);
            await state.ProfilerSession.DisposeAsync();
        }

        // Cleared only after both StopAsync and DisposeAsync finish; if either throws, the
        // exception propagates and ProfilerSession stays set.
        state.ProfilerSession = null;

        if (state.DatabaseSource != null)
            state.DatabaseSource.IsCompleted = true;

        trackingService.Track("Session Stopped", new
        {
            Modules = state.DatabaseSource?.ProfilerDatabase.Objects.Modules.Count,
            Methods = state.DatabaseSource?.ProfilerDatabase.Objects.Methods.Count
        });

        return SessionOperationResult.Succeeded;
    }
}
