namespace WelvoTec.UI.Core.Helpers;

internal static class Async
{
    /// <summary>
    /// Invokes an asynchronous method without awaiting its result.
    /// Cancellation of the method is ignored.
    /// </summary>
    /// <remarks>
    /// This method is useful when the result of the asynchronous operation is not required.
    /// </remarks>
    /// <param name="action">The method to invoke.</param>
    public static async void Begin(Func<Task> action)
    {
        ArgumentNullException.ThrowIfNull(action);

        try
        {
            await action
                .Invoke();
        }
        catch (OperationCanceledException)
        {
            // Ignore canceled operations.
        }
    }
}
