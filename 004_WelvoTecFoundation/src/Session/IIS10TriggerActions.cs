/*
 * Switches IIS application pools into and out of profiling by editing their environment variables
 * through a ServerManager. StartIISProfilingAsync stops each named pool, removes interfering
 * profiler-path variables, applies the requested variables, and records every removal and addition
 * in a reset message. It then commits, waits briefly, and starts the pools. StopIISProfilingAsync
 * takes those reset messages, stops each pool, undoes the recorded changes, commits, waits, and
 * restarts only the pools that were running before profiling began. The returned reset messages
 * are the only link between the two calls.
 */
using System.Collections.Immutable;
using Microsoft.Extensions.Logging;
using Microsoft.Web.Administration;
using WelvoTec.Foundation.Session.SessionTypes.IIS10.Administration;
using WelvoTec.Foundation.Trigger.Rpc;
using ObjectState = Microsoft.Web.Administration.ObjectState;

namespace WelvoTec.Foundation.Session;

internal static class IIS10TriggerActions
{
    /// <summary>
    /// The time to wait, after an IIS configuration modification, so that the configuration is actually reloaded.
    /// </summary>
    private const int IISConfigReloadDelayMilliseconds = 500;

    /// <summary>
    /// Matched ignoring case. Any pool variable with one of these names is removed during
    /// profiling, and its value is saved so it can be restored.
    /// </summary>
    private static readonly ImmutableHashSet<string> interferingEnvironmentVariableNames =
        ImmutableHashSet.Create(StringComparer.OrdinalIgnoreCase,
            "COR_PROFILER_PATH", "CORECLR_PROFILER_PATH");

    public static async Task<ApplicationPoolResetInfoMessage[]> StartIISProfilingAsync(
        IEnumerable<string> profiledApplicationPoolNames, IDictionary<string, string> environmentVariables,
        ILogger logger, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(profiledApplicationPoolNames);
        ArgumentNullException.ThrowIfNull(environmentVariables);
        ArgumentNullException.ThrowIfNull(logger);

        using var serverManager = new ServerManager();

        var resetInfos = new List<ApplicationPoolResetInfoMessage>();
        // Duplicate names that differ only in case are processed once, so each pool gets a single
        // reset info.
        foreach (string appPoolName in profiledApplicationPoolNames.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            try
            {
                ApplicationPool? appPool = serverManager.ApplicationPools[appPoolName];
                // An unknown pool is logged and skipped without a reset info, so the later start
                // and stop steps never touch it.
                if (appPool is null)
                {
                    logger.LogError(
                        "Profiling of the application pool '{AppPool}' could not be started, because it does not exist.",
                        appPoolName);
                    continue;
                }

                // Started is true for Starting as well as Started. StopIISProfilingAsync uses this
                // flag to decide whether the pool is restarted.
                ObjectState state = appPool.State;
                var resetInfo = new ApplicationPoolResetInfoMessage
                {
                    ApplicationPoolName = appPoolName,
                    Started = state == ObjectState.Started || state == ObjectState.Starting
                };
                // Make sure we remember the ApplicationPoolResetInfo object for this application pool, even if the 
                // following operations fail partially. Otherwise we couldn't reset the application pool afterwards.
                resetInfos.Add(resetInfo);

                // The pool stays stopped while its variables change and is started again only
                // after the commit below.
                await appPool.StopAsync(cancellationToken).ConfigureAwait(false);
                SetEnvironmentVariables(appPool, environmentVariables, resetInfo);
            }
            catch (Exception exception)
            {
                logger.LogError(exception, "Profiling of the application pool '{AppPool}' could not be started.",
                    appPoolName);
            }
        }

        // One commit covers all pools, including any edits already made for a pool whose
        // processing threw partway.
        serverManager.CommitChanges();
        // Cancellation here throws before any pool is restarted.
        await Task.Delay(IISConfigReloadDelayMilliseconds, cancellationToken).ConfigureAwait(false);

        // Every pool with a reset info is started here, including pools that were stopped before
        // profiling and pools whose variable edit failed.
        foreach (ApplicationPoolResetInfoMessage resetInfo in resetInfos)
        {
            try
            {
                ApplicationPool? appPool = serverManager.ApplicationPools[resetInfo.ApplicationPoolName];
                if (appPool is not null)
                {
                    await appPool.StartAsync(cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception exception)
            {
                logger.LogError(exception, "Profiling of the application pool '{AppPool}' could not be started.",
                    resetInfo.ApplicationPoolName);
            }
        }

        return resetInfos.ToArray();
    }

    /// <summary>
    /// Records each change in resetInfo before applying it. For example, a pool with
    /// CORECLR_PROFILER_PATH=a and X=1, given X=2 and Y=3, ends with Removed
    /// {CORECLR_PROFILER_PATH=a, X=1} and Added {X=2, Y=3}.
    /// </summary>
    private static void SetEnvironmentVariables(ApplicationPool appPool,
        IDictionary<string, string> environmentVariables, ApplicationPoolResetInfoMessage resetInfo)
    {
        // The ToList in the loop below copies the matches first, so entries can be removed from
        // the collection while the loop runs.
        EnvironmentVariableCollection envVars = appPool.GetEnvironmentVariables();

        // Remove environment variables that would interfere with profiling.
        foreach (EnvironmentVariable envVar in envVars
                     .Where(v => v.Name is not null && interferingEnvironmentVariableNames.Contains(v.Name)).ToList())
        {
            resetInfo.RemovedEnvironmentVariables.Add(envVar.Name, envVar.Value);
            envVars.Remove(envVar);
        }

        // Built after the removals, so interfering names are never found here, and lookups ignore
        // case.
        var envVarMap = envVars.ToDictionary(v => v.Name, StringComparer.OrdinalIgnoreCase);
        foreach (KeyValuePair<string, string> pair in environmentVariables)
        {
            if (envVarMap.TryGetValue(pair.Key, out EnvironmentVariable? envVar))
            {
                // An existing variable is overwritten in place: the old value is saved as removed
                // and the new value as added.
                resetInfo.RemovedEnvironmentVariables.Add(envVar.Name, envVar.Value);
                resetInfo.AddedEnvironmentVariables.Add(envVar.Name, pair.Value);
                envVar.Value = pair.Value;
            }
            else
            {
                resetInfo.AddedEnvironmentVariables.Add(pair.Key, pair.Value);
                envVars.Add(pair.Key, pair.Value);
            }
        }
    }

    /// <summary>
    /// Reverses StartIISProfilingAsync using the reset infos it returned.
    /// </summary>
    public static async Task StopIISProfilingAsync(IEnumerable<ApplicationPoolResetInfoMessage> applicationPoolResetInfos, ILogger logger, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(applicationPoolResetInfos);
        ArgumentNullException.ThrowIfNull(logger);

        using var serverManager = new ServerManager();

        foreach (ApplicationPoolResetInfoMessage resetInfo in applicationPoolResetInfos)
        {
            try
            {
                ApplicationPool? appPool = serverManager.ApplicationPools[resetInfo.ApplicationPoolName];
                // A missing pool is logged and its variables are not reset. If it was running
                // before, the restart loop still looks it up by name.
                if (appPool is null)
                {
                    logger.LogError(
                        "Profiling of the application pool '{AppPool}' could not be stopped, because it does not exist.",
                        resetInfo.ApplicationPoolName);
                    continue;
                }

                await appPool.StopAsync(cancellationToken).ConfigureAwait(false);
                ResetEnvironmentVariables(appPool, resetInfo);
            }
            catch (Exception exception)
            {
                logger.LogError(exception, "Profiling of the application pool '{AppPool}' could not be stopped.",
                    resetInfo.ApplicationPoolName);
            }
        }

        serverManager.CommitChanges();
        await Task.Delay(IISConfigReloadDelayMilliseconds, cancellationToken).ConfigureAwait(false);

        foreach (ApplicationPoolResetInfoMessage resetInfo in applicationPoolResetInfos)
        {
            // Pools that were stopped before profiling stay stopped.
            if (!resetInfo.Started)
            {
                continue;
            }
            
            try
            {
                ApplicationPool? appPool = serverManager.ApplicationPools[resetInfo.ApplicationPoolName];
                if (appPool is not null)
                {
                    await appPool.StartAsync(cancellationToken).ConfigureAwait(false);
                }
            }
            catch (Exception exception)
            {
                logger.LogError(exception,
                    "The application pool '{AppPool}', which was running prior to profiling, could not be restarted.",
                    resetInfo.ApplicationPoolName);
            }
        }
    }

    /// <summary>
    /// Order matters. Added names are deleted first, then removed values are restored. In the
    /// example above, X=2 and Y are deleted, then X=1 and CORECLR_PROFILER_PATH=a are added back.
    /// </summary>
    private static void ResetEnvironmentVariables(ApplicationPool appPool,
        ApplicationPoolResetInfoMessage resetInfo)
    {
        EnvironmentVariableCollection envVars = appPool.GetEnvironmentVariables();

        // Remove environment variables we added.
        foreach (KeyValuePair<string, string> pair in resetInfo.AddedEnvironmentVariables)
        {
            EnvironmentVariable? envVar = envVars[pair.Key];
            if (envVar is not null)
            {
                envVars.Remove(envVar);
            }
        }

        // Restore environment variables we removed or changed.
        foreach (KeyValuePair<string, string> pair in resetInfo.RemovedEnvironmentVariables)
        {
            EnvironmentVariable? envVar = envVars[pair.Key];
            // If a restored name still exists, it can only be one that was not in the added set,
            // so its value is overwritten instead of added twice.
            if (envVar is not null)
            {
                envVar.Value = pair.Value;
            }
            else
            {
                envVars.Add(pair.Key, pair.Value);
            }
        }
    }
}
