/*
 * Turns a messenger's broadcasts of value changes into an observable of the values. Each
 * subscriber first asks for the current value with a request message and receives it if anyone
 * answered. After that it gets later values, with consecutive repeats dropped.
 */
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace WelvoTec.UI.Core.Helpers;

internal static class MessengerExtensions
{
    public static IObservable<T> ObserveValue<T>(this IMessenger messenger)
    {
        ArgumentNullException.ThrowIfNull(messenger, nameof(messenger));

        return Observable.Create<T>(observer =>
        {
            IObservable<T> stream = messenger.CreateObservable<ValueChangedMessage<T>>().Select(m => m.Value);

            // The request is sent anew for each subscription, so a late subscriber still starts
            // from the value current at that moment.
            RequestMessage<T> request = new();
            messenger.Send(request);
            if (request.HasReceivedResponse)
            {
                stream = stream.StartWith(request.Response);
            }

            return stream.DistinctUntilChanged().Subscribe(observer);
        });
    }
}
