/*
 * Subscribes to a source while holding the downstream observer only through a WeakReference, so
 * the subscription alone does not keep that observer alive. Each notification looks up the
 * observer first. Once the observer has been collected, the notification is dropped and the
 * upstream subscription is disposed.
 */
namespace WelvoTec.UI.Core.Helpers;

internal class WeakSubscription<TSource> : IDisposable
{
    private readonly WeakReference observer;
    private readonly IDisposable subscription;
    private bool disposed;

    public WeakSubscription(IObservable<TSource> source, IObserver<TSource> observer)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(observer, nameof(observer));

        this.observer = new WeakReference(observer);

        subscription = source.Subscribe(OnNext, OnError, OnCompleted);
    }

    private IObserver<TSource>? Observer
    {
        get
        {
            // Disposal happens only when the source next calls back after the observer is
            // collected; until then the upstream subscription stays open.
            IObserver<TSource>? target = observer.Target as IObserver<TSource>;
            if (target == null)
            {
                Dispose();
            }

            return target;
        }
    }

    private void OnCompleted() => Observer?.OnCompleted();

    private void OnError(Exception error) => Observer?.OnError(error);

    private void OnNext(TSource value) => Observer?.OnNext(value);

    public void Dispose()
    {
        // The flag means upstream is disposed only once, even when Dispose is called both from
        // Observer and by whoever owns this subscription.
        if (!disposed)
        {
            subscription.Dispose();
            disposed = true;
        }
    }
}
