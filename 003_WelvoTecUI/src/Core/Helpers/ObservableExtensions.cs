/*
 * Adds Rx operators that run an async step for each incoming value while keeping only the newest
 * step alive, plus a wrapper that holds its subscriber weakly. SelectLatest and DoLatest cancel
 * the running task when a newer value arrives. Weak hands each subscription to WeakSubscription.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace WelvoTec.UI.Core.Helpers;

internal static class ObservableExtensions
{
    public static IObservable<TResult> SelectLatest<TSource, TResult>(this IObservable<TSource> source, Func<TSource, CancellationToken, Task<TResult>> selector)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(selector, nameof(selector));

        // Defer captures the synchronization context when subscribing, so subscribing requires a
        // thread that has one, or CreateCurrentContextScheduler throws.
        return Observable.Defer(() =>
        {
            var scheduler = ObservableHelper.CreateCurrentContextScheduler();

            // Switch disposes the inner FromAsync for an older value once a newer one arrives,
            // which cancels its token. The OperationCanceledException that results is turned into
            // an empty sequence so the stream keeps running. Other exceptions still end the
            // stream.
            return source.Select(value => Observable.FromAsync(cancellationToken => selector(value, cancellationToken), scheduler).Catch<TResult, OperationCanceledException>(e => Observable.Empty<TResult>())).Switch();
        });
    }

    public static IObservable<TSource> DoLatest<TSource>(this IObservable<TSource> source, Func<TSource, CancellationToken, Task> action)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(action, nameof(action));

        // Passes the value through only after action completes. An action cancelled by a newer
        // value emits nothing for its value.
        return source.SelectLatest(async (value, cancellationToken) =>
        {
            await action(value, cancellationToken);

            return value;
        });
    }

    public static IObservable<TSource> Weak<TSource>(this IObservable<TSource> source)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));

        return Observable.Create<TSource>(observer => new WeakSubscription<TSource>(source, observer));
    }
}
