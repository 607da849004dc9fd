using System.Collections.ObjectModel;
using System.Diagnostics;
using WelvoTec.Foundation.Common;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// A session that creates a new process to be profiled.
/// </summary>
public abstract class ProcessSession : ProfilerSession
{
    /// <summary>
    /// Guards the process field across attach, detach and the child-process check, which can run
    /// concurrently; detach waits for an in-flight start to finish before killing.
    /// </summary>
    private readonly AsyncLock processLock = new();
    private Process? process;

    protected ProcessSession(ProcessSessionOptions options)
        : base(options)
    {
        ArgumentNullException.ThrowIfNull(options, nameof(options));

        // Copies the options' dictionary so later edits to the options do not change what this
        // session passes to the process.
        EnvironmentVariables = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>(options.EnvironmentVariables));
    }

    /// <summary>
    /// Gets environment variables to pass to the new process.
    /// </summary>
    public IReadOnlyDictionary<string, string> EnvironmentVariables { get; }

    /// <summary>
    /// Called before the process is actually started.
    /// </summary>
    protected virtual Task OnProcessStartingAsync(Process process, CancellationToken cancellationToken) =>
        Task.CompletedTask;

    /// <summary>
    /// Called right after the process was started.
    /// </summary>
    protected virtual Task OnProcessStartedAsync(Process process, CancellationToken cancellationToken) =>
        Task.CompletedTask;

    /// <summary>
    /// Prepares the process start info which will be used to start the process.
    /// </summary>
    protected abstract Task PrepareStartInfoAsync(ProcessStartInfo startInfo, CancellationToken cancellationToken);

    /// <summary>
    /// Creates a new process based on the options provided to the constructor.
    /// </summary>
    protected override async Task AttachProfileesAsync(CancellationToken cancellationToken)
    {
        await base.AttachProfileesAsync(cancellationToken).ConfigureAwait(false);

        var startInfo = new ProcessStartInfo();
        // User variables are applied first so the profiler variables set next overwrite any user
        // entry with the same name.
        SetEnvironmentVariables(startInfo, EnvironmentVariables);
        SetEnvironmentVariables(startInfo, GetProfilerEnvironmentVariables());
        // Runs after both variable sets, so an override may still change or remove anything set
        // above.
        await PrepareStartInfoAsync(startInfo, cancellationToken).ConfigureAwait(false);

        // The lock is taken only around creating and starting the process; preparing start info
        // above runs unlocked.
        using var _ = await processLock.LockAsync(cancellationToken).ConfigureAwait(false);

        process = new Process { StartInfo = startInfo };

        // The start hook sees the final start info and can still change it before the process
        // exists.
        await OnProcessStartingAsync(process, cancellationToken).ConfigureAwait(false);
        process.Start();

        await OnProcessStartedAsync(process, cancellationToken).ConfigureAwait(false);
    }

    private static void SetEnvironmentVariables(ProcessStartInfo startInfo, IEnumerable<KeyValuePair<string, string>> environmentVariables)
    {
        var dict = startInfo.EnvironmentVariables;
        foreach (var item in environmentVariables)
        {
            // Indexer assignment rather than Add, so a repeated key replaces the earlier value
            // instead of throwing.
            dict[item.Key] = item.Value;
        }
    }

    /// <summary>
    /// Kills the profiled process (including all descendant processes).
    /// </summary>
    protected override async Task DetachProfileesAsync(ProfilerStopReason reason)
    {
        await base.DetachProfileesAsync(reason).ConfigureAwait(false);

        using (await processLock.LockAsync().ConfigureAwait(false))
        {
            if (process != null)
            {
                try
                {
                    // Only automatic stops wait before the kill; other stop reasons kill at once.
                    if (reason == ProfilerStopReason.Automatic)
                    {
                        // We delay killing the process to give the profiler some more time to read the final
                        // details.
                        await Task.Delay(300);
                    }

                    // Killing the whole tree also ends processes the profiled process spawned.
                    process.Kill(entireProcessTree: true);
                    // Uses no cancellation token so detaching always waits for exit once the kill
                    // succeeded.
                    await process.WaitForExitAsync(default).ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    // Failures such as the process having already exited are only logged; cleanup
                    // below still runs.
                    Logger.LogWarning(e, "Killing the profiled process tree caused an error.");
                }

                // Disposed and cleared in every case, so a second detach finds null and does
                // nothing.
                process.Dispose();
                process = null;
            }
        }
    }

    protected override async Task<bool> IsChildProcessAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime, nameof(runtime));

        using var _ = await processLock.LockAsync(cancellationToken).ConfigureAwait(false);

        // A null process means the session never started or has already detached.
        if (process == null)
        {
            throw new InvalidOperationException("Session is stopping.");
        }

        // Any runtime whose process id differs from the started process is treated as a child.
        return runtime.SystemProcessId != process.Id;
    }
}
