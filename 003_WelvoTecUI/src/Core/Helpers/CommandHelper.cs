using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Core.Helpers;

internal static class CommandHelper
{
    /// <summary>
    /// Creates a new instance of the <see cref="RelayCommand"/> class with the specified execute method.
    /// </summary>
    /// <param name="executeMethod">The execute method of the command.</param>
    /// <returns>A new instance of the <see cref="RelayCommand"/> class.</returns>
    public static RelayCommand CreateCommand(Func<Task> executeMethod)
    {
        ArgumentNullException.ThrowIfNull(executeMethod);

        return new RelayCommand(ToSyncExecuteMethod(executeMethod));
    }

    /// <summary>
    /// Creates a new instance of the <see cref="RelayCommand"/> class.
    /// </summary>
    /// <param name="executeMethod">The method to execute when the command is invoked.</param>
    /// <param name="canExecuteMethod">The method that determines if the command can execute.</param>
    /// <returns>A new instance of the <see cref="RelayCommand"/> class.</returns>
    public static RelayCommand CreateCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod)
    {
        ArgumentNullException.ThrowIfNull(executeMethod);
        ArgumentNullException.ThrowIfNull(canExecuteMethod);

        return new RelayCommand(ToSyncExecuteMethod(executeMethod), canExecuteMethod);
    }

    /// <summary>
    /// Creates a new instance of the <see cref="RelayCommand{T}"/> class with the specified execute method.
    /// </summary>
    /// <typeparam name="T">The type of the command parameter.</typeparam>
    /// <param name="executeMethod">The execute method.</param>
    /// <returns>A new instance of the <see cref="RelayCommand{T}"/> class.</returns>
    public static RelayCommand<T> CreateCommand<T>(Func<T, Task> executeMethod)
    {
        ArgumentNullException.ThrowIfNull(executeMethod);

        return new RelayCommand<T>(ToSyncExecuteMethod(executeMethod));
    }

    /// <summary>
    /// Creates a new instance of the <see cref="RelayCommand{T}"/> class.
    /// </summary>
    /// <typeparam name="T">The type of the command parameter.</typeparam>
    /// <param name="executeMethod">The method to execute when the command is invoked.</param>
    /// <param name="canExecuteMethod">The method to determine if the command can execute.</param>
    /// <returns>A new instance of the <see cref="RelayCommand{T}"/> class.</returns>
    public static RelayCommand<T> CreateCommand<T>(Func<T, Task> executeMethod, Predicate<T> canExecuteMethod)
    {
        ArgumentNullException.ThrowIfNull(executeMethod);
        ArgumentNullException.ThrowIfNull(canExecuteMethod);

        return new RelayCommand<T>(ToSyncExecuteMethod(executeMethod), canExecuteMethod);
    }

    /// <summary>
    /// Cancellation is ignored through Async.Begin; other exceptions surface on the dispatcher.
    /// </summary>
    private static Action ToSyncExecuteMethod(Func<Task> executeMethod)
        => () => Async.Begin(executeMethod);

    /// <summary>
    /// The parameter is captured per invocation so each call runs with its own argument.
    /// </summary>
    private static Action<T> ToSyncExecuteMethod<T>(Func<T, Task> executeMethod)
        => p => Async.Begin(() => executeMethod(p));
}
