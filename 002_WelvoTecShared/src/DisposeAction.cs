/*
 * Synchronous counterpart that runs a wrapped Action when disposed; Empty carries none and does
 * nothing.
 */
namespace WelvoTec.Shared;

public class DisposeAction : IDisposable
{
    public static DisposeAction Empty { get; } = new();

    private Action? action;

    private DisposeAction()
    {
    }

    public DisposeAction(Action action)
    {
        this.action = action ?? throw new ArgumentNullException(nameof(action));
    }

    public void Dispose()
    {
        if (action is Action actionCopy)
        {
            // Cleared first, so later Dispose calls do nothing.
            action = null;
            actionCopy();
        }
    }
}
