/*
 * Creates timers: a plain action gets a dispatcher-based timer, and a cancellable async callback
 * gets an async timer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core.Services.Interfaces;
using ITimer = WelvoTec.UI.Core.Services.Interfaces.ITimer;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// A source of timers.
    /// </summary>
    internal class TimerService : ITimerService
    {
        /// <inheritdoc/>
        public ITimer CreateTimer(TimeSpan interval, Action tickAction)
        {
            // A null callback is rejected here, before any timer is built; the Timer constructor
            // checks the interval itself.
            ArgumentNullException.ThrowIfNull(tickAction, nameof(tickAction));
            return new Timer(interval, tickAction);
        }

        /// <inheritdoc/>
        public ITimer CreateTimer(TimeSpan interval, Func<CancellationToken, Task> tickAction)
        {
            ArgumentNullException.ThrowIfNull(tickAction, nameof(tickAction));
            return new AsyncTimer(interval, tickAction);
        }
    }
}
