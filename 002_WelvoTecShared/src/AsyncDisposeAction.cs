/*
 * Runs a wrapped async callback on disposal; Empty holds no callback, so disposing it does
 * nothing.
 */
namespace WelvoTec.Shared;

public class AsyncDisposeAction : IAsyncDisposable
{
    public static AsyncDisposeAction Empty { get; } = new();

    private Func<Task>? action;

    private AsyncDisposeAction()
    {
    }

    public AsyncDisposeAction(Func<Task> action)
    {
        this.action = action ?? throw new ArgumentNullException(nameof(action));
    }

    public async ValueTask DisposeAsync()
    {
        if (action is Func<Task> actionCopy)
        {
            // Cleared before awaiting, so a later dispose call finds nothing to run.
            action = null;
            await actionCopy().ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
