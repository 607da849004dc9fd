/*
 * Waits for an async delegate while pumping dispatcher messages in a nested frame. The frame ends
 * in finally even on failure, and GetResult then rethrows the fault.
 */
using System.Windows.Threading;

namespace WelvoTec.UI.Core.Helpers;

internal static class DispatcherHelper
{
    public static void Await(Func<Task> action)
    {
        ArgumentNullException.ThrowIfNull(action);

        var frame = new DispatcherFrame();

        async Task AwaitAsync()
        {
            try
            {
                await action();
            }
            finally
            {
                frame.Continue = false;
            }
        }

        var task = AwaitAsync();
        Dispatcher.PushFrame(frame);
        task.GetAwaiter().GetResult();
    }
}
