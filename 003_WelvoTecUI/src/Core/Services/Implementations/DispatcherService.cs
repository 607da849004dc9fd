/*
 * Runs delegates on the application's UI thread by queueing them on the dispatcher at Normal
 * priority and awaiting their completion.
 */
using System.Windows;
using System.Windows.Threading;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class DispatcherService : IDispatcherService
{
    private readonly Dispatcher dispatcher;

    public DispatcherService()
    {
        // The dispatcher is captured once at construction, so the service must be created after
        // the WPF Application exists.
        dispatcher = Application.Current.Dispatcher;
    }

    public async Task InvokeOnUIThreadAsync(Action action, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(action);

        await dispatcher.InvokeAsync(action, DispatcherPriority.Normal, cancellationToken);
    }

    public async Task<TResult> InvokeOnUIThreadAsync<TResult>(Func<TResult> action, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(action);

        return await dispatcher.InvokeAsync(action, DispatcherPriority.Normal, cancellationToken);
    }
}
