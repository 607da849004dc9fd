using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Session.Interfaces;
namespace WelvoTec.UI.Modules.Session.Implementations;

/// <summary>
///   Provides access to services for the session duration.
/// </summary>
internal class SessionDurationService : ISessionDurationService
{
    #region ISessionDurationService Members

    /// <summary>
    ///   Gets the session duration from a database.
    /// </summary>
    /// <param name="database">
    ///   The database.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task{TResult}" /> which completes with the session duration, or zero if the session was never started.
    /// </returns>
    public async Task<PreciseTimeSpan> GetDurationAsync(ISessionDatabase database, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(database);

        var (sessionOptions, preciseSessionStart_counterValue, preciseSessionStop_counterValue) = await database.InvokeAsync(context =>
        {
            var headers = context.Connection.Headers;
            return (headers.SessionOptions, headers.PreciseSessionStartTime, headers.PreciseSessionStopTime);
        }, cancellationToken);
        // Without options or a start time the session never ran, so its duration is zero.
        if (sessionOptions == null || preciseSessionStart_counterValue == null)
            return PreciseTimeSpan.Zero;

        // With no stop time the session is still running, so its duration is measured up to the
        // current high-resolution counter value.
        var duration = (preciseSessionStop_counterValue ?? HighResolutionClock.CounterAsPreciseTimeSpan) - preciseSessionStart_counterValue.Value;
        if (preciseSessionStop_counterValue == null)
        {
            // For a running profiling session, subtract the statistics delay from the current duration to account for the
            // statistics which may not yet have been received. This means that never will the computed duration be longer than
            // the actual duration.
            duration -= PreciseTimeSpan.FromTicks(2 * sessionOptions.SnapshotInterval.Ticks);
            if (duration < PreciseTimeSpan.Zero)
                duration = PreciseTimeSpan.Zero;
        }

        return duration;
    }

    #endregion
}
