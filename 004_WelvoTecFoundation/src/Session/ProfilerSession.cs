/*
 * Runs one profiling session through the Created, Running and Completed states, with an async lock
 * around every transition. StartAsync runs the start steps in order: validate options, write the
 * session header to the database, pin processor speed if needed, start the profiler server, then
 * attach profilees. If any step fails, the stop steps run and the session ends Completed. Stopping
 * runs the steps in reverse: release and wait for detaching processes, shut down the server and
 * data writer, restore the power plan, then complete the database. A manual-reset event and a
 * countdown event coordinate detaching, and the session stops itself when its last waiting process
 * goes away before a stop has begun.
 */
using System.Collections.ObjectModel;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using WelvoTec.Foundation.Hosting;
using System.Runtime.InteropServices;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.Foundation.Symbols;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.Interop;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Encapsulates and represents a profiling session.
/// </summary>
public abstract class ProfilerSession : IAsyncDisposable, IProfilerServiceContext
{
    /// <summary>
    /// Set when stopping begins. It releases every process blocked in WaitForDetachAsync.
    /// OnProfileeDetached reads IsSet to tell whether a stop is already under way.
    /// </summary>
    private readonly AsyncManualResetEvent detachProfileesEvent = new AsyncManualResetEvent();
    /// <summary>
    /// Starts at 1 for the session itself. WaitForDetachAsync adds one for each waiting process,
    /// and each detach, canceled wait or session stop signals one. The count reaches zero only when
    /// the session and every counted process have signaled.
    /// </summary>
    private readonly AsyncCountdownEvent profileesDetachedEvent = new AsyncCountdownEvent(1);
    /// <summary>
    /// Serializes StartAsync and StopAsync, so a status check and the transition that follows it
    /// cannot interleave with another caller's.
    /// </summary>
    private readonly AsyncLock mutex = new AsyncLock();
    private readonly ProfilerSessionOptions options;
    /// <summary>
    /// Volatile because the Status getter reads it without taking the mutex.
    /// </summary>
    private volatile ProfilerSessionStatus status;
    /// <summary>
    /// Filled by SetPowerPlanAsync only on machines without invariant TSC. A non-null
    /// originalProcessorThrottle means ResetPowerPlanAsync still has a restore to do.
    /// </summary>
    private Guid originalPowerScheme;
    private ProcessorThrottleMessage originalProcessorThrottle;
    /// <summary>
    /// Shared by every writer built in StartProfilerServerAsync. StopProfilerServerAsync disposes
    /// it and sets it back to null.
    /// </summary>
    private AsyncDataWriter asyncDataWriter;
    private ProfilerServer profilerServer;
    /// <summary>
    /// True only after the header transaction has committed, so FinishDatabaseAsync skips
    /// completing a database that this session never initialized.
    /// </summary>
    private volatile bool databaseInitialized;

    public ProfilingMode ProfilingMode { get; }
    public MethodFilter ProfiledMethods { get; }
    public ProfilingLevel ProfilingLevel { get; }
    public ProfilingFlags ProfilingFlags { get; }
    public PreciseTimeSpan SnapshotInterval { get; }
    public ReadOnlyCollection<ProfilingFilter> ProfilingFilters { get; }
    public ReadOnlyCollection<string> SymbolSearchDirectories { get; }
    public TimeSpan? DetachTimeout { get; }
    public IProfilerDatabase Database { get; }
    public ITriggerManager TriggerManager { get; }
    public ILoggerFactory LoggerFactory { get; }
    public ILogger Logger { get; }
    public string? ProfilerCorePath { get; }

    /// <summary>
    /// Initializes a profiling session with the given session options.
    /// </summary>
    /// <param name="options">Encapsulates session options. For more information see <see cref="ProfilerSessionOptions"/>.</param>
    protected ProfilerSession(ProfilerSessionOptions options)
    {
        ArgumentNullException.ThrowIfNull(options);
        // Both zero and negative intervals are rejected, for example PreciseTimeSpan.Zero itself.
        if (options.SnapshotInterval <= PreciseTimeSpan.Zero)
        {
            throw new ArgumentException($"{nameof(options.SnapshotInterval)} must be greater than zero.", nameof(options));
        }
        this.ProfilingMode = options.ProfilingMode;
        this.ProfiledMethods = options.ProfiledMethods;
        this.ProfilingLevel = options.ProfilingLevel;
        this.ProfilingFlags = options.ProfilingFlags;
        this.SnapshotInterval = options.SnapshotInterval;
        this.ProfilingFilters = options.ProfilingFilters.ToReadOnlyCollection();
        this.SymbolSearchDirectories = options.SymbolSearchDirectories.ToReadOnlyCollection();
        this.DetachTimeout = options.DetachTimeout;
        // These three dependencies are required. A null one fails construction with an
        // ArgumentException that names options rather than the inner property.
        this.Database = options.Database ?? throw new ArgumentException($"{nameof(options.Database)} is null.", nameof(options));
        this.TriggerManager = options.TriggerManager ?? throw new ArgumentException($"{nameof(options.TriggerManager)} is null.", nameof(options));
        this.LoggerFactory = options.LoggerFactory ?? throw new ArgumentException($"{nameof(options.LoggerFactory)} is null.", nameof(options));
        // The category comes from the runtime type, so each derived session logs under its own
        // class name.
        this.Logger = this.LoggerFactory.CreateLogger(this.GetType());
        this.ProfilerCorePath = options.ProfilerCorePath;
        // StartAsync logs, and InitializeDatabaseAsync writes to the header, this round-tripped
        // options object, while the public properties above were read from the caller's instance.
        this.options = ProfilerSessionOptions.Deserialize(options.Serialize());
    }

    #region IAsyncDisposable Members

    /// <summary>
    /// Releases resources used by the session.
    /// </summary>
    public virtual async ValueTask DisposeAsync()
    {
        // Stops with the Manual reason. Disposing a session that was never started, or that has
        // already completed, does nothing because StopAsync acts only on Running sessions.
        await this.StopAsync().ConfigureAwait(false);
    }

    #endregion

    #region Start / Stop

    /// <summary>
    /// Starts the session.
    /// </summary>
    /// <param name="cancellationToken">Used to cancel the operation.</param>
    public async Task StartAsync(CancellationToken cancellationToken = default)
    {
        using (await this.mutex.LockAsync(cancellationToken).ConfigureAwait(false))
        {
            // Only a Created session can start. A failed start leaves the status at Completed, so
            // that session cannot be started again.
            if (this.Status != ProfilerSessionStatus.Created)
            {
                throw new InvalidOperationException("Session has already been started.");
            }

            this.Logger.LogInformation("Starting {SessionType}. Options: {@SessionOptions}", this.GetType().Name, this.options);
            try
            {
                // An exception or a cancellation from any start step lands in the catch below.
                await this.OnStartAsync(cancellationToken).ConfigureAwait(false);
            }
            catch
            {
                // Runs the full stop sequence to undo whatever was set up. The server, power plan
                // and database steps each skip work they find not set up, and the detach step only
                // logs its errors. Status is set to Completed before rethrowing.
                await this.OnStopAsync(ProfilerStopReason.StartFailed).ConfigureAwait(false);
                this.Status = ProfilerSessionStatus.Completed;
                throw;
            }

            // Running is set only after every start step has succeeded. A StopAsync call made
            // during start waits for the mutex and then sees this final status.
            this.Status = ProfilerSessionStatus.Running;
        }
    }

    /// <summary>
    /// Stops the session.
    /// </summary>
    /// <param name="cancellationToken">Used to cancel the operation.</param>
    public async Task StopAsync(CancellationToken cancellationToken = default)
    {
        // The public stop always reports the Manual reason.
        await this.StopAsync(ProfilerStopReason.Manual, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Lets derived sessions and OnProfileeDetached pass their own reason, such as Automatic.
    /// Repeated or concurrent calls after the first one find the status no longer Running and
    /// return.
    /// </summary>
    protected async Task StopAsync(ProfilerStopReason reason, CancellationToken cancellationToken = default)
    {
        using (await this.mutex.LockAsync(cancellationToken).ConfigureAwait(false))
        {
            // Created and Completed sessions are left as they are, with no stop steps run.
            if (this.Status != ProfilerSessionStatus.Running)
            {
                return;
            }

            await this.OnStopAsync(reason).ConfigureAwait(false);
            this.Status = ProfilerSessionStatus.Completed;
        }
    }

    /// <summary>
    /// The order matters. The database is initialized before the server because the writers write
    /// into it. The server starts before attaching because HostTarget and HostAuthorizationToken,
    /// read by GetProfilerEnvironmentVariables, throw until profilerServer is set.
    /// </summary>
    protected virtual async Task OnStartAsync(CancellationToken cancellationToken)
    {
        // Validate profiler options
#pragma warning disable CA1416
        await this.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);
#pragma warning restore CA1416

        // Initialize profiling database
        await this.InitializeDatabaseAsync(cancellationToken).ConfigureAwait(false);

        // Set power plan
#pragma warning disable CA1416
        await this.SetPowerPlanAsync(cancellationToken).ConfigureAwait(false);
#pragma warning restore CA1416

        // Start profiler server
#pragma warning disable CA1416
        await this.StartProfilerServerAsync(cancellationToken).ConfigureAwait(false);
#pragma warning restore CA1416

        // Attach profilees to profiling
        await this.AttachProfileesAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// By default nothing is checked. Derived sessions override this to reject their options before
    /// any setup happens.
    /// </summary>
    protected virtual Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Detaching comes first so processes stop feeding the service before the server and data
    /// writer shut down. The database is completed last, after the writer is disposed. Each step
    /// handles its own errors, so a failure in one does not skip the later ones.
    /// </summary>
    protected virtual async Task OnStopAsync(ProfilerStopReason reason)
    {
        // Detach profilees from profiling
        try
        {
            // Errors here are logged and the stop continues, so the server and power plan are
            // still restored.
            await this.DetachProfileesAsync(reason).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            this.Logger.LogError(ex, "Unexpected error while detaching profilees.");
        }

        // Stop profiler server
#pragma warning disable CA1416
        await this.StopProfilerServerAsync().ConfigureAwait(false);
#pragma warning restore CA1416

        // Reset power plan
#pragma warning disable CA1416
        await this.ResetPowerPlanAsync().ConfigureAwait(false);
#pragma warning restore CA1416

        // Finish profiling database
        await this.FinishDatabaseAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Attaches the profilees to profiling.
    /// </summary>
    /// <param name="cancellationToken">Used to cancel the operation.</param>
    protected virtual Task AttachProfileesAsync(CancellationToken cancellationToken)
    {
        // By default no profilees are attached. Derived sessions launch or attach their processes
        // here.
        return Task.CompletedTask;
    }

    /// <summary>
    /// Detaches the profilees from profiling.
    /// </summary>
    /// <param name="reason">Reason why the session was stopped.</param>
    protected virtual async Task DetachProfileesAsync(ProfilerStopReason reason)
    {
        // Set detach flag
        this.detachProfileesEvent.Set();

        // Signal that detachment of local session has completed
        this.profileesDetachedEvent.Signal();

        // Wait for detachment of processes and start timeout
        CancellationTokenSource timeoutCts = this.DetachTimeout != null ? new CancellationTokenSource(this.DetachTimeout.Value) : new CancellationTokenSource();
        // Without a DetachTimeout this token never cancels, so the wait below lasts until every
        // process has detached.
        using (timeoutCts)
        {
            try
            {
                // Example: two waiting processes raise the count to 3. The session's own signal
                // above brings it to 2, and each NotifyDetachedAsync call brings it down to 1 and
                // then 0, which ends the wait. With no waiting processes, the count is already 0
                // here.
                await this.profileesDetachedEvent.WaitAsync(timeoutCts.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // A timeout is reported but not thrown, so OnStopAsync goes on to shut down the
                // server while processes may still be attached.
                this.Logger.LogError("The profiled processes could not be detached in a timely manner. You may try to increase the detach timeout in your session options.");
                this.Notify(Strings.DetachTimeout, NotificationType.Error);
            }
        }
    }

    /// <summary>
    /// Reached through IProfilerServiceContext for one process. It blocks the caller until the
    /// session starts detaching. If the process-id lookup throws, no count has been added yet, so
    /// nothing needs to be signaled.
    /// </summary>
    private async Task WaitForDetachAsync(long processId, CancellationToken cancellationToken)
    {
        int systemProcessId = await this.GetSystemProcessIdAsync(processId, cancellationToken).ConfigureAwait(false);
        this.Logger.LogInformation("Process {SystemProcessId} begins waiting for detach.", systemProcessId);

        // Counted before waiting, so a later stop waits for this process too. The matching signal
        // comes from NotifyDetachedAsync after a normal release, or from the catch below if the
        // wait is canceled.
        this.profileesDetachedEvent.AddCount();
        try
        {
            // Returns at once if a stop has already set the event.
            await this.detachProfileesEvent.WaitAsync(cancellationToken).ConfigureAwait(false);
            this.Logger.LogInformation("Process {SystemProcessId} begins detaching.", systemProcessId);
        }
        catch (OperationCanceledException)
        {
            // The process ended while waiting.
            this.Logger.LogInformation("Process {SystemProcessId} canceled waiting for detach.", systemProcessId);

            // The canceled process gives back its count here. This lets the detach wait finish,
            // and it can trigger an automatic stop when this was the last process.
            this.OnProfileeDetached();
            throw;
        }
    }

    /// <summary>
    /// Reports that a released process has finished detaching. The finally block signals even when
    /// the id lookup fails or is canceled, so the count cannot stay raised.
    /// </summary>
    private async Task NotifyDetachedAsync(long processId, CancellationToken cancellationToken)
    {
        try
        {
            int systemProcessId = await this.GetSystemProcessIdAsync(processId, cancellationToken).ConfigureAwait(false);
            this.Logger.LogInformation("Process {SystemProcessId} successfully detached.", systemProcessId);
        }
        finally
        {
            this.OnProfileeDetached();
        }
    }

    /// <summary>
    /// Runs as async void, so callers do not wait for the automatic stop it may start. An unset
    /// detach event means no stop has begun, and a count of 1 means only the session's own count
    /// remains. Example: one process is counted (count 2) and then exits; its signal leaves 1, so
    /// StopAsync(Automatic) runs, and its detach step sets the event and signals down to 0.
    /// </summary>
    private async void OnProfileeDetached()
    {
        // Signal that the process exited
        this.profileesDetachedEvent.Signal();

        // All profilees are detached? Still waiting for detachment of local session and attach thread finished!
        if (!this.detachProfileesEvent.IsSet && this.profileesDetachedEvent.CurrentCount == 1)
        {
            // Complete session.
            await this.StopAsync(ProfilerStopReason.Automatic).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Maps the session's own process Id to the operating-system process id used in log messages.
    /// The query runs synchronously on the thread pool. The token can only keep the query from
    /// starting.
    /// </summary>
    private async Task<int> GetSystemProcessIdAsync(long processId, CancellationToken cancellationToken)
    {
        return await Task.Run(() =>
        {
            using var connection = this.Database.OpenConnection();
            return connection.ExecuteScalar<int>("select SystemProcessId from Processes where Id = @Id", new { Id = processId });
        }, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Gets the session status.
    /// </summary>
    public ProfilerSessionStatus Status
    {
        get
        {
            return this.status;
        }
        // StatusChanged is raised only on a real change, and the handlers run synchronously while
        // StartAsync or StopAsync still holds the mutex.
        private set
        {
            if (this.status != value)
            {
                this.status = value;
                this.OnStatusChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Occurs when the session's status has been changed.
    /// </summary>
    public event EventHandler? StatusChanged;

    /// <summary>
    /// Raises the StatusChanged event.
    /// </summary>
    protected virtual void OnStatusChanged(EventArgs e)
    {
        this.StatusChanged?.Invoke(this, e);
    }
    #endregion

    #region Directories

    /// <summary>
    /// Gets the directories for searching module files of unknown paths.
    /// </summary>
    /// <param name="cancellationToken">Used to cancel the operation.</param>
    protected virtual Task<IEnumerable<string>> GetModuleSearchDirectoriesAsync(CancellationToken cancellationToken)
    {
        // By default there are no extra module directories. The result feeds the ModuleLocator
        // built in StartProfilerServerAsync.
        return Task.FromResult(Enumerable.Empty<string>());
    }

    /// <summary>
    /// Gets the directories for searching symbol files of unknown paths.
    /// </summary>
    /// <param name="cancellationToken">Used to cancel the operation.</param>
    protected virtual Task<IEnumerable<string>> GetSymbolSearchDirectoriesAsync(CancellationToken cancellationToken)
    {
        // By default this returns the directories configured in the session options.
        return Task.FromResult(this.SymbolSearchDirectories.AsEnumerable());
    }
    #endregion

    #region Notification

    /// <summary>
    /// Notifies the subscriber(s) about an event.
    /// </summary>
    /// <param name="message">Notification message to be displayed to the user.</param>
    /// <param name="type">The notification type.</param>
    protected void Notify(string message, NotificationType type)
    {
        // Used here for detach timeouts and failed power plan resets. Handlers run synchronously
        // on the calling thread.
        ArgumentNullException.ThrowIfNull(message);
        OnNotification(new NotificationEventArgs(message, type));
    }

    /// <summary>
    /// Occurs when the subscriber should be notified about an event.
    /// </summary>
    public event EventHandler<NotificationEventArgs>? Notification;

    /// <summary>
    /// Raises the Notification event.
    /// </summary>
    protected virtual void OnNotification(NotificationEventArgs e)
    {
        this.Notification?.Invoke(this, e);
    }
    #endregion

    #region Profiling database

    /// <summary>
    /// Runs inside a write transaction. A database whose header already holds session options is
    /// rejected, so each database holds one session. If anything throws before the commit, the
    /// transaction is disposed uncommitted and databaseInitialized stays false.
    /// </summary>
    protected virtual async Task InitializeDatabaseAsync(CancellationToken cancellationToken)
    {
        await Task.Run(() =>
        {
            using var connection = this.Database.OpenConnection();
            using var tx = connection.BeginTransaction(LockMode.Write);
            if (connection.Headers.SessionOptions != null)
            {
                throw new InvalidOperationException("Database is already associated with another profiling session.");
            }

            connection.Headers.SessionOptions = this.options;
            // Hit counts are flagged as available only in Tracing mode. Sampling mode leaves the
            // flag false.
            connection.Headers.HitCountsAvailable = this.ProfilingMode == ProfilingMode.Tracing;

            // The wall-clock time and the high-resolution counter are read one after the other, so
            // the header pairs them for about the same moment.
            DateTimeOffset sessionStartTime = DateTimeOffset.Now;
            PreciseTimeSpan preciseSessionStartTime = HighResolutionClock.CounterAsPreciseTimeSpan;

            connection.Headers.SessionStartTime = sessionStartTime;
            connection.Headers.PreciseSessionStartTime = preciseSessionStartTime;

            tx.Commit();
            // Set only after the commit succeeds, which is the condition FinishDatabaseAsync
            // checks.
            this.databaseInitialized = true;
        }, cancellationToken).ConfigureAwait(false);
    }

    private async Task FinishDatabaseAsync()
    {
        // Covers a start that failed before or during header initialization.
        if (!this.databaseInitialized)
        {
            return;
        }

        // Write session data to profiling database
        try
        {
            await Task.Run(() =>
            {
                using (var connection = this.Database.OpenConnection())
                {
                    // The stop time uses the same high-resolution counter as
                    // PreciseSessionStartTime.
                    PreciseTimeSpan preciseSessionStopTime = HighResolutionClock.CounterAsPreciseTimeSpan;
                    connection.Headers.PreciseSessionStopTime = preciseSessionStopTime;
                }
                // Called after the header connection has been disposed.
                this.Database.Complete();
            }).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Errors are only logged, so stopping still completes and the status becomes
            // Completed.
            this.Logger.LogError(ex, "Failed to finish profiling database.");
        }
    }

    #endregion

    #region Profiler processes and environment variables

    /// <summary>
    /// Builds the environment variables a profilee process needs so that it loads the profiler and
    /// connects to this session's server. Reading HostTarget throws InvalidOperationException until
    /// the server has started, and again after it has stopped.
    /// </summary>
    protected IDictionary<string, string> GetProfilerEnvironmentVariables()
    {
        // Create callback GUID, depending on profiling mode
        Guid callbackGuid;
        switch (this.ProfilingMode)
        {
            case ProfilingMode.Tracing:
                callbackGuid = ProfilerCore.TracingCallbackGuid;
                break;
            case ProfilingMode.Sampling:
                callbackGuid = ProfilerCore.SamplingCallbackGuid;
                break;
            default:
                // Any mode other than Tracing or Sampling has no callback class, so it fails here
                // rather than producing an incomplete environment.
                throw new InvalidOperationException($"Unsupported profiling mode '{this.ProfilingMode}'.");
        }

        var environmentVariables = new Dictionary<string, string>
        {
            ["WELVOTEC_TARGET"] = this.HostTarget,
            ["WELVOTEC_AUTHORIZATION_TOKEN"] = this.HostAuthorizationToken
        };

        AddRuntimeTypeEnvironmentVariables(environmentVariables, callbackGuid);

        // The COMPLUS_useLegacyJit variable is added only when the flag is set.
        if (this.ProfilingFlags.HasFlag(ProfilingFlags.UseLegacyJit))
        {
            environmentVariables["COMPLUS_useLegacyJit"] = "1";
        }

        return environmentVariables;
    }

    /// <summary>
    /// Writes the same profiler variables for both the COR and CORECLR prefixes, so either runtime
    /// kind in the profilee sees them. Add throws on duplicate keys, so this must run once per
    /// dictionary. The "B" format gives the GUID in braces, for example
    /// {00000000-0000-0000-0000-000000000000}.
    /// </summary>
    private void AddRuntimeTypeEnvironmentVariables(IDictionary<string, string> environmentVariables, Guid callbackGuid)
    {
        // Add runtime-specific environment variables
        string[] runtimeTypeNames = { "COR", "CORECLR" };
        foreach (string runtimeTypeName in runtimeTypeNames)
        {
            environmentVariables.Add($"{runtimeTypeName}_ENABLE_PROFILING", "1");
            environmentVariables.Add($"{runtimeTypeName}_PROFILER", callbackGuid.ToString("B"));
            // When no core path is configured, the _PROFILER_PATH variables are left out entirely.
            if (!String.IsNullOrEmpty(this.ProfilerCorePath))
            {
                environmentVariables.Add($"{runtimeTypeName}_PROFILER_PATH", this.ProfilerCorePath);
            }
        }
    }
    #endregion

    #region Power plan

    /// <summary>
    /// Does anything only when invariant TSC is not supported. The original values are saved before
    /// processor speed is pinned, so ResetPowerPlanAsync can put them back.
    /// </summary>
    private async Task SetPowerPlanAsync(CancellationToken cancellationToken)
    {
        // Processor throttling needs to be disabled on multi-core systems without invariant TSC
        bool isInvariantTSCSupported = NativeMethods.IsInvariantTSCSupported();
        this.Logger.LogInformation("Invariant TSC supported: {InvariantTSCSupported}", isInvariantTSCSupported);
        if (!isInvariantTSCSupported)
        {
            // The elevated trigger client lives only until this method returns.
            // ResetPowerPlanAsync creates its own client.
            await using var triggerClient = await (this.TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken)).ConfigureAwait(false);

            // Get original power scheme and processor throttle
            this.originalPowerScheme = await triggerClient.GetActivePowerSchemeAsync(cancellationToken).ConfigureAwait(false);
            // The saved throttle is set before SetProcessorThrottleAsync runs, so a restore is
            // attempted on stop even if pinning the speed fails.
            this.originalProcessorThrottle = await triggerClient.GetProcessorThrottleAsync(this.originalPowerScheme, cancellationToken).ConfigureAwait(false);

            // Set maximum processor speed for active power plan
            await triggerClient.SetProcessorThrottleAsync(
                this.originalPowerScheme,
                new ProcessorThrottleMessage { AcMinimum = 100, AcMaximum = 100, DcMinimum = 100, DcMaximum = 100 },
                cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Acts only when a throttle was saved, and clears it after a successful restore so that a
    /// second call does nothing. On failure the error is logged and the user notified, and the
    /// saved values are kept.
    /// </summary>
    private async Task ResetPowerPlanAsync()
    {
                try
                {
                    // Reset processor speed to original values
                    if (this.originalProcessorThrottle != null)
                    {
                        await using (var triggerClient = await (this.TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges)).ConfigureAwait(false))
                        {
                            await triggerClient.SetProcessorThrottleAsync(this.originalPowerScheme, this.originalProcessorThrottle).ConfigureAwait(false);
                        }
                        this.originalProcessorThrottle = null;
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.LogError(ex, "Failed to reset power plan.");
                    this.Notify(Strings.ResetPowerPlanFailed, NotificationType.Error);
                }
    }

    #endregion

    #region Profiler server (handle processes)

    private ProfilerServer ProfilerServer
    {
        get
        {
            // Throws both before the server has started and after StopProfilerServerAsync has
            // cleared the field.
            return this.profilerServer ?? throw new InvalidOperationException("Profiler server is null.");
        }
    }

    protected string HostTarget
    {
        // Passed to profilees as WELVOTEC_TARGET by GetProfilerEnvironmentVariables.
        get { return this.ProfilerServer.Target; }
    }

    protected string HostAuthorizationToken
    {
        // Passed to profilees as WELVOTEC_AUTHORIZATION_TOKEN by GetProfilerEnvironmentVariables.
        get { return this.ProfilerServer.AuthorizationToken; }
    }

    /// <summary>
    /// Builds the service pipeline. One AsyncDataWriter is shared by every writer, one
    /// SymbolReaderFactory by the symbol locator and the method writer, and one MetadataWriter by
    /// the module, type, method and type-instance writers. ProfilerService also receives this
    /// session, and through IProfilerServiceContext it calls back into the profiling decision and
    /// detach methods.
    /// </summary>
    private async Task StartProfilerServerAsync(CancellationToken cancellationToken)
    {
        // Create module locator
        var moduleSearchDirectories = await this.GetModuleSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false);
        var moduleLocator = new ModuleLocator(moduleSearchDirectories, this.LoggerFactory.CreateLogger<ModuleLocator>());

        // Create symbol locator
        var symbolReaderFactory = new SymbolReaderFactory();
        var symbolSearchDirectories = await this.GetSymbolSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false);
        var symbolLocator = new SymbolLocator(symbolReaderFactory, symbolSearchDirectories, this.LoggerFactory.CreateLogger<SymbolLocator>());

        // The field is set before the remaining objects are built, so StopProfilerServerAsync can
        // dispose the writer even if a later constructor or Start throws.
        this.asyncDataWriter = new AsyncDataWriter(this.Database);
        var processWriter = new ProcessWriter(this.asyncDataWriter);
        var threadWriter = new ThreadWriter(this.asyncDataWriter);
        var metadataWriter = new MetadataWriter(this.asyncDataWriter, this.Database);
        var moduleWriter = new ModuleWriter(this.asyncDataWriter, this.Database, moduleLocator, symbolLocator, metadataWriter, this.LoggerFactory.CreateLogger<ModuleWriter>());
        var typeWriter = new TypeWriter(this.asyncDataWriter, this.Database, metadataWriter);
        var methodWriter = new MethodWriter(this.asyncDataWriter, this.Database, metadataWriter, symbolReaderFactory, this.LoggerFactory.CreateLogger<MethodWriter>());
        var typeInstanceWriter = new TypeInstanceWriter(this.asyncDataWriter, this.Database, metadataWriter);
        var exceptionDescriptionWriter = new ExceptionDescriptionWriter(this.asyncDataWriter);
        var profilerService = new ProfilerService(this, this.Database, this.asyncDataWriter, processWriter, threadWriter, moduleWriter, metadataWriter, typeWriter, methodWriter, typeInstanceWriter, exceptionDescriptionWriter, this.LoggerFactory.CreateLogger<ProfilerService>());
        this.profilerServer = new ProfilerServer(profilerService, this.LoggerFactory.CreateLogger<ProfilerServer>());
        // Once profilerServer is set, HostTarget and HostAuthorizationToken become readable.
        this.profilerServer.Start();
    }

    /// <summary>
    /// The server is shut down before the writer is disposed, so the service stops working before
    /// the writer it uses goes away. Each part is set to null only after it closes without error,
    /// and a failure in one part is logged without skipping the other.
    /// </summary>
    private async Task StopProfilerServerAsync()
    {
        // Shut down profiler server
        try
        {
            if (this.profilerServer != null)
            {
                this.Logger.LogInformation("Stopping profiler server.");
                await this.profilerServer.ShutdownAsync().ConfigureAwait(false);
                this.profilerServer = null;
                this.Logger.LogInformation("Profiler server stopped.");
            }
        }
        catch (Exception ex)
        {
            this.Logger.LogError(ex, "The profiler server could not be stopped.");
        }

        // Dispose async data writer
        try
        {
            if (this.asyncDataWriter != null)
            {
                this.Logger.LogInformation("Disposing async data writer.");
                await this.asyncDataWriter.DisposeAsync().ConfigureAwait(false);
                this.asyncDataWriter = null;
                this.Logger.LogInformation("Async data writer disposed.");
            }
        }
        catch (Exception ex)
        {
            this.Logger.LogError(ex, "The async data writer could not be disposed.");
        }
    }
    #endregion

    #region IProfilerServiceContext Members

    /// <summary>
    /// Logs only the positive decisions. Negative ones are already logged through
    /// LogRuntimeNotProfiled by the overridable check.
    /// </summary>
    async Task<bool> IProfilerServiceContext.IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime);
        bool isProfilingEnabled = await this.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false);
        if (isProfilingEnabled)
        {
            this.Logger.LogInformation("A loaded CLR instance will be profiled. Information about the runtime: {@Runtime}", runtime);
        }

        return isProfilingEnabled;
    }

    /// <summary>
    /// Determines whether a loaded CLR instance should be profiled
    /// </summary>
    protected virtual async Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime);

        // ICorProfilerCallback still uses ICorProfilerInfo
        if (runtime.MaxProfilerInfoVersion < 2)
        {
            // Runtimes whose MaxProfilerInfoVersion is below 2 are rejected.
            this.LogRuntimeNotProfiled(runtime, "Profiling CLR version 1 is not supported.");
            return false;
        }

        // Skip profiling of child processes if child process profiling is disabled
        bool isProfiled = !this.ProfileChildProcesses;
        if (isProfiled)
        {
            isProfiled = await this.IsChildProcessAsync(runtime, cancellationToken).ConfigureAwait(false);
        }
        if (isProfiled)
        {
            this.LogRuntimeNotProfiled(runtime, "Child process profiling is disabled.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Determines whether the process is a child process of a process in the session.
    /// </summary>
    protected abstract Task<bool> IsChildProcessAsync(IRuntimeInfo runtime, CancellationToken cancellationToken);

    /// <summary>
    /// Determines whether runtime start events of child processes should be profiled
    /// </summary>
    protected virtual bool ProfileChildProcesses
    {
        // Derived sessions can override this to decide child-process handling some other way.
        get { return this.ProfilingFlags.HasFlag(ProfilingFlags.ProfileChildProcesses); }
    }

    /// <summary>
    /// Logs the reason a runtime was not profiled.
    /// </summary>
    /// <remarks>Meant to be used from derivaties of the class.</remarks>
    /// <param name="reason">The reason the runtime was not profiled.</param>
    protected void LogRuntimeNotProfiled(IRuntimeInfo runtime, string reason, params object[] args)
    {
        ArgumentNullException.ThrowIfNull(runtime);
        ArgumentNullException.ThrowIfNull(reason);
        ArgumentNullException.ThrowIfNull(args);

        // The reason is inserted into the message template itself, and the runtime is appended as
        // the last argument to fill {@Runtime}. Placeholders inside reason are filled from args in
        // order, and braces in reason are read as template syntax.
        this.Logger.LogInformation(
            $"A loaded CLR instance will not be profiled. Reason: {reason} Information about the runtime: {{@Runtime}}",
            args.Append(runtime).ToArray());
    }
    #endregion

    Task IProfilerServiceContext.WaitForDetachAsync(long processId, CancellationToken cancellationToken)
    {
        // Forwards to the private method that registers the process in the detach count.
        return WaitForDetachAsync(processId, cancellationToken);
    }

    Task IProfilerServiceContext.NotifyDetachedAsync(long processId, CancellationToken cancellationToken)
    {
        // Forwards to the private method that signals the process out of the detach count.
        return NotifyDetachedAsync(processId, cancellationToken);
    }
}
