using System.Windows.Threading;
using static WelvoTec.Shared.Exceptions;
using WelvoTec.UI.Core.Services.Interfaces;
using ITimer = WelvoTec.UI.Core.Services.Interfaces.ITimer;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Represents a timer that raises an event after a specific time interval has elapsed.
    /// </summary>
    internal class Timer : ITimer
    {
        private readonly Action tickAction;
        private readonly DispatcherTimer timer;

        /// <summary>
        /// Initializes a new instance of the <see cref="Timer"/> class.
        /// </summary>
        /// <param name="interval">The timer interval.</param>
        /// <param name="tickAction">The tick action.</param>
        /// <exception cref="ArgumentNegativeException"><paramref name="interval"/> is negative.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="tickAction"/> is <see langword="null"/>.</exception>
        public Timer(TimeSpan interval, Action tickAction)
        {
            // Zero is allowed; only negative intervals are rejected here.
            if (interval < TimeSpan.Zero)
                throw Argument.Negative(interval, nameof(interval));
            this.tickAction = tickAction ?? throw new ArgumentNullException(nameof(tickAction));

            // A DispatcherTimer ticks on the thread that created it, so the tick action runs on
            // the UI thread when the timer is created there.
            this.timer = new DispatcherTimer()
            {
                Interval = interval,
            };
            // The timer starts disabled; ticks begin only after IsEnabled is set to true.
            this.timer.Tick += this.timer_Tick;
        }

        private void timer_Tick(object? sender, EventArgs e)
        {
            this.tickAction.Invoke();
        }

        /// <inheritdoc/>
        public bool IsEnabled { get => this.timer.IsEnabled; set => this.timer.IsEnabled = value; }
    }
}
