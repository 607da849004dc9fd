using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// An abstract base class for profiler sessions that attach to a profilee.
/// </summary>
public abstract class AttachSession : ProfilerSession
{
    /// <summary>
    /// Initializes a profiler session.
    /// </summary>
    /// <param name="options">The options to use when attaching to a process.</param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="options" /> is <c>null</c>.</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <para><paramref name="options" /> has <see cref="AttachSessionOptions.ProfilingMode"/> other than <see cref="ProfilingMode.Sampling"/>.</para>
    /// <para>-or-</para>
    /// <para><paramref name="options" /> has <see cref="AttachSessionOptions.ProfilingFlags" /> that does not support attaching to a profilee.</para>
    /// </exception>
    protected AttachSession(AttachSessionOptions options)
        : base(options)
    {
        // The mode and flag checks below reject option combinations that attach sessions cannot
        // honour; each throws ArgumentException before any state is stored.
        ArgumentNullException.ThrowIfNull(options);

        if (options.ProfilingMode != ProfilingMode.Sampling)
            throw new ArgumentException("The session type does not support the selected profiling mode. Please use sampling instead.", nameof(options));

        if (options.ProfilingFlags.HasFlag(ProfilingFlags.DisableInlining))
            throw new ArgumentException("The session type does not support disabling inlining.", nameof(options));

        if (options.ProfilingFlags.HasFlag(ProfilingFlags.DisableOptimizations))
            throw new ArgumentException("The session type does not support disabling optimizations.", nameof(options));

        if (options.ProfilingFlags.HasFlag(ProfilingFlags.ProfileChildProcesses))
            throw new ArgumentException("The session type does not support child process profiling.", nameof(options));

        if (options.ProfilingFlags.HasFlag(ProfilingFlags.UseLegacyJit))
            throw new ArgumentException("The session type does not support using the legacy JIT compiler.", nameof(options));

        // The timeout is copied when the session is created, so later changes to the options do
        // not affect a running session.
        AttachTimeout = options.AttachTimeout;
    }

    /// <summary>
    /// Gets a value that specifies how long to wait for a profilee to attach.
    /// </summary>
    /// <value>
    /// A value that specifies the maximum time to wait for a profilee to attach.
    /// The default value is 30 seconds.
    /// <see langword="null" /> indicates an infinite timeout.
    /// </value>
    public TimeSpan? AttachTimeout { get; }

    /// <summary>
    /// Initializes the database before profiling a profilee.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    protected override async Task InitializeDatabaseAsync(CancellationToken cancellationToken)
    {
        await base.InitializeDatabaseAsync(cancellationToken).ConfigureAwait(false);

        // Opening the database connection runs on the thread pool so it does not block the caller.
        await Task.Run(() =>
        {
            // Do not track blocking times for attached process profiling sessions.
            using IProfilerDatabaseConnection connection = Database.OpenConnection();

            // Blocking times are turned off because sessions that attach to a running process do
            // not track them.
            connection.Headers.BlockingTimeAvailable = false;
        }, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Returns the process ids to attach asynchronously.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a sequence of process ids to attach.
    /// </returns>
    protected abstract Task<int[]> GetProcessIdsToAttachAsync(CancellationToken cancellationToken);

    /// <summary>
    /// Called before attaching the profilers.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// </returns>
    protected override async Task AttachProfileesAsync(CancellationToken cancellationToken)
    {
        await base.AttachProfileesAsync(cancellationToken).ConfigureAwait(false);

        // Distinct means a process id listed twice is attached only once. A failure for one
        // process is logged and the loop moves on to the next.
        int[] processIds = await GetProcessIdsToAttachAsync(cancellationToken).ConfigureAwait(false);
        int attachedRuntimes = 0;

        foreach (int processId in processIds.Distinct())
        {
            try
            {
                attachedRuntimes += await AttachToProcessAsync(processId, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Cancellation ends the whole attach loop instead of being logged as a failure for
                // a single process.
                cancellationToken.ThrowIfCancellationRequested();

                Logger.LogError(ex, "Failed to attach to process {ProcessId}.", processId);
            }
        }

        // The session fails only when no runtime attached in any process; partial success is
        // allowed.
        if (attachedRuntimes == 0)
        {
            Notify(Strings.NoRuntimesAttached, NotificationType.Error);
            throw new InvalidOperationException("Failed to attach to any processes.");
        }
    }

    /// <summary>
    /// Returns the number of runtimes attached in this process; one process can host several
    /// runtimes.
    /// </summary>
    private async Task<int> AttachToProcessAsync(int processId, CancellationToken cancellationToken)
    {
        static string ToHResult(int x) => $"0x{x:X8}";

        AttachClientDataMessage attachClientData = new AttachClientDataMessage
        {
            Target = HostTarget,
            AuthorizationToken = HostAuthorizationToken,
        };

        AttachResultMessage[] attachResults;

        await using (ITriggerProcessClient triggerClient = await CreateAttachTriggerClientAsync(processId, cancellationToken).ConfigureAwait(false))
        {
            attachResults = await triggerClient.AttachToProcessAsync(
                processId: processId,
                profilerCallback: ProfilerCore.SamplingCallbackGuid,
                clientData: attachClientData,
                timeout: AttachTimeout,
                cancellationToken: cancellationToken).ConfigureAwait(false);
        }

        int attachedRuntimes = 0;

        foreach (AttachResultMessage attachResult in attachResults)
        {
            if (attachResult.Success)
            {
                attachedRuntimes++;
                continue;
            }

            // This HRESULT is left out of the error log, but the runtime still does not count as
            // attached.
            if (attachResult.HResult != unchecked((int)0x80131575))
            {
                Logger.LogError(
                    "Failed to attach to runtime. Process id: {ProcessId}, Runtime version: {RuntimeVersion}, HResult: {HResult}, Message: '{ErrorMessage}'.",
                    processId,
                    attachResult.RuntimeVersion,
                    ToHResult(attachResult.HResult),
                    attachResult.ErrorMessage);
            }
        }

        return attachedRuntimes;
    }

    /// <summary>
    /// The trigger client must match the process bitness, so the process is queried first with a
    /// default elevated client.
    /// </summary>
    private async Task<ITriggerProcessClient> CreateAttachTriggerClientAsync(int processId, CancellationToken cancellationToken)
    {
        TriggerPlatform attachPlatform;

        await using (ITriggerProcessClient processInfoTriggerClient = await TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken).ConfigureAwait(false))
        {
            ProcessInfoMessage processInfo = await processInfoTriggerClient.GetProcessInfoAsync(processId, cancellationToken).ConfigureAwait(false);
            attachPlatform = processInfo.Is64Bit ? TriggerPlatform.X64 : TriggerPlatform.X86;
        }

        return await TriggerManager.CreateClientAsync(attachPlatform, TriggerFlags.ElevatedPrivileges, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Determines whether this session is for the profilee or one of its child processes.
    /// </summary>
    /// <param name="runtime">Information about the runtime being initialized in the profilee.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the async operation.</returns>
    protected override Task<bool> IsChildProcessAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        // An attached session treats every runtime as the profilee itself, never as a child
        // process.
        return Task.FromResult(false);
    }
}
