/*
 * Extension methods drive an IIS application pool to a started or stopped state and read its
 * environment variables. StartAsync and StopAsync each loop: every pass checks cancellation and
 * reads State, waits out a transitional state by polling through WaitWhile, or calls Start or Stop
 * and returns once the pool reports the target state. Any other state throws.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Web.Administration;

namespace WelvoTec.Foundation.Session.SessionTypes.IIS10.Administration;

internal static class IISAdministrationExtensions
{
    public static EnvironmentVariableCollection GetEnvironmentVariables(this ApplicationPool applicationPool)
    {
        ArgumentNullException.ThrowIfNull(applicationPool, nameof(applicationPool));

        // The variables are read as the pool's "environmentVariables" configuration collection,
        // cast to the typed collection class.
        return (EnvironmentVariableCollection)applicationPool.GetCollection(
            "environmentVariables",
            typeof(EnvironmentVariableCollection));
    }

    public static async Task StartAsync(this ApplicationPool applicationPool, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(applicationPool, nameof(applicationPool));

        while(true)
        {
            cancellationToken.ThrowIfCancellationRequested();

            ObjectState state = applicationPool.State;

            switch(state)
            {
                case ObjectState.Starting:
                    await WaitWhile(() => applicationPool.State == ObjectState.Starting, cancellationToken);
                    continue;

                case ObjectState.Started:
                    return;

                case ObjectState.Stopping:
                    await WaitWhile(() => applicationPool.State == ObjectState.Stopping, cancellationToken);
                    continue;

                case ObjectState.Stopped:
                    // If Start reports anything but Started, such as Starting, break leaves the
                    // switch and the loop reads State again, so the waiting branch handles it.
                    if(applicationPool.Start() == ObjectState.Started)
                        return;
                    break;

                default:
                    throw new InvalidOperationException($"Invalid application pool state '{state}'.");
            }
        }
    }

    public static async Task StopAsync(this ApplicationPool applicationPool, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(applicationPool, nameof(applicationPool));

        while(true)
        {
            cancellationToken.ThrowIfCancellationRequested();

            ObjectState state = applicationPool.State;

            switch(state)
            {
                case ObjectState.Stopped:
                    return;

                // A starting pool is waited out first, because Stop is only called from Started.
                case ObjectState.Starting:
                    await WaitWhile(() => applicationPool.State == ObjectState.Starting, cancellationToken);
                    continue;

                case ObjectState.Started:
                    // Same as in StartAsync: a result other than Stopped falls through to another
                    // pass of the loop.
                    if(applicationPool.Stop() == ObjectState.Stopped)
                        return;
                    break;

                case ObjectState.Stopping:
                    await WaitWhile(() => applicationPool.State == ObjectState.Stopping, cancellationToken);
                    continue;

                default:
                    throw new InvalidOperationException($"Invalid application pool state '{state}'.");
            }
        }
    }

    private static async Task WaitWhile(Func<bool> condition, CancellationToken cancellationToken)
    {
        do
        {
            // The delay runs before the first check, so each wait lasts at least 50 ms.
            // Cancellation surfaces as an exception from Task.Delay.
            await Task.Delay(50, cancellationToken);
        } while(condition());
    }
}
