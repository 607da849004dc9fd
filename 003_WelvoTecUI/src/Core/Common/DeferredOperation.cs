using System;
using System.Windows.Threading;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Represents a deferred operation that gets invoked once the current dispatcher operation has completed.
/// </summary>
internal class DeferredOperation
{
    private readonly Action operation;
    private bool scheduled;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeferredOperation"/> class.
    /// </summary>
    /// <param name="operation">Operation to execute.</param>
    public DeferredOperation(Action operation)
    {
        this.operation = operation ?? throw new ArgumentNullException(nameof(operation));
    }

    /// <summary>
    /// Schedules deferred operation to occur.
    /// </summary>
    public void Schedule()
    {
        // Repeated calls before the operation runs are merged into a single run.
        if (scheduled)
        {
            return;
        }

        scheduled = true;
        Enqueue();
    }

    private async void Enqueue()
    {
        // Yields so the operation runs after the current dispatcher work finishes.
        await Dispatcher.Yield(DispatcherPriority.Normal);

        // Cleared before running, so the operation can schedule itself again.
        scheduled = false;
        operation();
    }
}
