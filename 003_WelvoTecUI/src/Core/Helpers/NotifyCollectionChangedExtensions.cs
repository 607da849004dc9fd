/*
 * Wraps a collection's CollectionChanged event as an observable. Each subscription attaches its
 * own handler and disposing it detaches that handler.
 */
using System.Collections.Specialized;
using System.Reactive;
using System.Reactive.Linq;

namespace WelvoTec.UI.Core.Helpers;

internal static class NotifyCollectionChangedExtensions
{
    public static IObservable<EventPattern<NotifyCollectionChangedEventArgs>> ObserveCollectionChanged(this INotifyCollectionChanged source)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));

        return Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(h => source.CollectionChanged += h, h => source.CollectionChanged -= h);
    }
}
