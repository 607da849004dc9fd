/*
 * Starts profiling sessions for an ISessionState, either through a bindable command or by a direct
 * call. StartAsync holds the state's lock and reads the session options from the loaded database.
 * TryStartAsync then alternates between a start attempt and the session configurator until an
 * attempt returns something other than Failed or the configurator yields no options.
 * PerformStartAsync closes the current database, creates a temporary database file, and builds and
 * starts the session. Only after all of that succeeds does it publish the database and session on
 * the state; on failure it disposes the session and deletes the file. Event handlers show session
 * notifications on the UI thread and stop a completed session if it is still the current one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Trigger;
using Microsoft.Extensions.Logging;
using WelvoTec.Web.Client.Tracking;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

internal class SessionStartService(ISessionConfiguratorService sessionConfiguratorService, IMessageBoxService messageBoxService, IDispatcherService dispatcherService, IProgressService progressService, ITriggerManager triggerManager, ILoggerFactory loggerFactory, ITrackingService trackingService, ILogger<SessionStartService> logger) : ISessionStartService
{
    private readonly ISessionConfiguratorService sessionConfiguratorService = sessionConfiguratorService ?? throw new ArgumentNullException(nameof(sessionConfiguratorService));
    private readonly IMessageBoxService messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
    private readonly IDispatcherService dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
    private readonly IProgressService progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
    private readonly ITriggerManager triggerManager = triggerManager ?? throw new ArgumentNullException(nameof(triggerManager));
    private readonly ILoggerFactory loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));
    private readonly ITrackingService trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
    private readonly ILogger<SessionStartService> logger = logger ?? throw new ArgumentNullException(nameof(logger));

    /// <summary>
    /// The command can run only while the lock is free, a database is loaded and no session is
    /// running. The three ObservesProperty calls re-evaluate that condition whenever one of those
    /// properties changes.
    /// </summary>
    public ICommand CreateStartCommand(ISessionState state)
    {
        ArgumentNullException.ThrowIfNull(state);

        return CommandHelper.CreateCommand(
            () => StartAsync(state),
            () => !state.Lock.IsLocked && state.DatabaseSource != null && state.ProfilerSession == null)
            .ObservesProperty(state, s => s.Lock.IsLocked)
            .ObservesProperty(state, s => s.DatabaseSource)
            .ObservesProperty(state, s => s.ProfilerSession);
    }

    public async Task<SessionOperationResult> StartAsync(ISessionState state, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        // The lock is held for the whole start, including configurator dialogs and the close and
        // start steps. TryStartAsync does not take the lock itself.
        using (await state.Lock.LockAsync(cancellationToken))
        {
            // This is checked again under the lock, because the command's enabled state may be
            // stale and direct callers bypass it.
            if (state.DatabaseSource == null)
                return SessionOperationResult.Failed;

            // The stored options come from the session database's connection headers and are used
            // as the first attempt.
            var sessionOptions = await state.DatabaseSource.SessionDatabase.InvokeAsync(static c => c.Connection.Headers.SessionOptions, cancellationToken);

            return await TryStartAsync(state, sessionOptions, cancellationToken);
        }
    }

    /// <summary>
    /// With null options the loop skips the attempt and opens the configurator straight away. If
    /// options are given and the start fails, the configurator is opened with those failed options.
    /// Any non-Failed result, including a non-Succeeded result from closing, is returned. The loop
    /// returns Canceled once the configurator, or its SessionOptions, comes back null.
    /// </summary>
    public async Task<SessionOperationResult> TryStartAsync(ISessionState state, ProfilerSessionOptions? sessionOptions, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        ProfilerSessionOptions? currentSessionOptions = sessionOptions;

        do
        {
            if (currentSessionOptions != null)
            {
                if (await PerformStartAsync(state, currentSessionOptions, cancellationToken) is var result and not SessionOperationResult.Failed)
                    return result;
            }

            currentSessionOptions = (await sessionConfiguratorService.ConfigureSessionAsync(currentSessionOptions, cancellationToken))?.SessionOptions;
        }
        while (currentSessionOptions != null);

        return SessionOperationResult.Canceled;
    }

    private async Task<SessionOperationResult> PerformStartAsync(ISessionState state, ProfilerSessionOptions sessionOptions, CancellationToken cancellationToken)
    {
        // The currently loaded database is closed first. If closing does not succeed, that result
        // is passed back; a Failed result makes TryStartAsync reopen the configurator.
        if (state.DatabaseSource != null && await state.CloseService.TryCloseAsync(state, cancellationToken) is var result and not SessionOperationResult.Succeeded)
            return result;

        ProfilerDatabase? database = null;
        ProfilerSession? session = null;

        // This flag tells the finally block whether to undo the session and the database file.
        bool succeeded = false;

        try
        {
            try
            {
                // Create a temporary database
                string databaseDirectory = state.HelperService.GetTemporaryDatabaseDirectory();

                if (!Directory.Exists(databaseDirectory))
                    Directory.CreateDirectory(databaseDirectory);

                // The check runs before any file is created, so returning here leaves nothing to
                // clean up.
                if (state.HelperService.IsDiskFull(databaseDirectory))
                {
                    // Report to the user as machine is already low on disk space
                    await messageBoxService.ShowErrorAsync(Strings.DiskFullSessionStopMessage);

                    return SessionOperationResult.Failed;
                }

                // A new GUID names each file, so repeated starts never reuse an existing database
                // file.
                string databasePath = Path.Combine(databaseDirectory, Guid.NewGuid() + Strings.ProfilingDatabaseFileExtension);

                // The cancellation token only stops Task.Run from starting the work; once
                // ProfilerDatabase.Create is running, it is not interrupted.
                database = await Task.Run(() => ProfilerDatabase.Create(databasePath), cancellationToken);
                // This mutates the caller's options object. The database, trigger manager and
                // logger factory must be set before CreateSession is called.
                sessionOptions.Database = database;
                sessionOptions.TriggerManager = triggerManager;
                sessionOptions.LoggerFactory = loggerFactory;

                session = sessionOptions.CreateSession();
                session.Notification += Session_Notification;
                // The lambda captures this particular session, so the handler can tell a finished
                // old session from the current one.
                session.StatusChanged += (s, e) => Session_StatusChanged(session, state);

                // The progress indicator is disposed whether StartAsync completes or throws.
                using (progressService.ShowProgress(Strings.StartingProfilingEllipsis))
                {
                    await session.StartAsync(cancellationToken);
                }

                succeeded = true;
            }
            catch (OperationCanceledException)
            {
                // Cancellation skips the error box and propagates, but the finally block still
                // disposes the session and deletes the file.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and reported. Returning Failed makes TryStartAsync
                // offer the configurator again.
                logger.LogError(ex, "Starting profiling session failed.");

                await messageBoxService.ShowErrorAsync(Strings.StartSessionErrorMessage);

                return SessionOperationResult.Failed;
            }
        }
        finally
        {
            // This cleanup runs on every path except a completed start, including exception
            // returns and cancellation.
            if (!succeeded)
            {
                if (session != null)
                {
                    await session.DisposeAsync();
                }

                if (database != null)
                {
                    // Delete database file
                    await Task.Run(() => ProfilerDatabase.Delete(database.FileName), CancellationToken.None);
                }
            }
        }

        // Successful
        state.DatabaseSource = new SessionDatabaseSource(database!)
        {
            IsTemporary = true
        };

        // Setting ProfilerSession enables SessionState's disk-space timer. It also disables the
        // start command through its observed properties.
        state.ProfilerSession = session;

        // Track event
        // This event is sent from the UI. Don't move it to the profiler.
        trackingService.Track("Session Started", new
        {
            SessionType = session!.GetType().Name,
            sessionOptions.ProfilingMode,
            sessionOptions.ProfiledMethods,
            sessionOptions.ProfilingLevel,
            sessionOptions.ProfilingFlags
        });

        return SessionOperationResult.Succeeded;
    }

    /// <summary>
    /// This is an async void event handler. The dispatcher runs the message box on the UI thread,
    /// and the notification type picks the kind of box.
    /// </summary>
    private async void Session_Notification(object? sender, NotificationEventArgs e)
    {
        await dispatcherService.InvokeOnUIThreadAsync(async () =>
        {
            switch (e.Type)
            {
                case NotificationType.Information:
                    await messageBoxService.ShowInfoAsync(e.Message);
                    break;
                case NotificationType.Warning:
                    await messageBoxService.ShowWarningAsync(e.Message);
                    break;
                case NotificationType.Error:
                    await messageBoxService.ShowErrorAsync(e.Message);
                    break;
                default:
                    // Any notification type other than Information, Warning or Error throws inside the
                    // UI-thread callback.
                    throw new InvalidOperationException("Notification type not supported.");
            }
        });
    }

    /// <summary>
    /// Only the Completed status is handled. The lock is taken with CancellationToken.None so the
    /// stop cannot be canceled. Comparing the session against state.ProfilerSession keeps a late
    /// completion of an old session from stopping a newer one.
    /// </summary>
    private async void Session_StatusChanged(ProfilerSession session, ISessionState state)
    {
        if (session.Status == ProfilerSessionStatus.Completed)
        {
            // Need to stop if this is still the current session
            await dispatcherService.InvokeOnUIThreadAsync(async () =>
            {
                using (await state.Lock.LockAsync(CancellationToken.None))
                {
                    if (state.ProfilerSession == session)
                    {
                        await state.StopService.TryStopAsync(state, false, cancellationToken: default);
                    }
                }
            });
        }
    }
}
