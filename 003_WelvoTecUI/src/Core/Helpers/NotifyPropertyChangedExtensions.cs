/*
 * Lets callers watch a property named by a lambda such as x => x.Name instead of a string.
 * PropertyHelper turns the lambda into a name, which either registers a handler with the
 * weak-event PropertyChangedEventManager or filters a PropertyChanged observable. ObserveProperty
 * builds on ObservePropertyChanged to give a stream of the property's values.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;

namespace WelvoTec.UI.Core.Helpers;

internal static class NotifyPropertyChangedExtensions
{
    /// <summary>
    /// A handler added here has to be removed with RemovePropertyChangedHandler, passing the same
    /// handler and a lambda naming the same property, since the registration is keyed by that name.
    /// </summary>
    public static void AddPropertyChangedHandler<TSource, TProperty>(this TSource source, Expression<Func<TSource, TProperty>> property, EventHandler<PropertyChangedEventArgs> handler)
        where TSource : INotifyPropertyChanged
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }
        ArgumentNullException.ThrowIfNull(property, nameof(property));
        ArgumentNullException.ThrowIfNull(handler, nameof(handler));

        PropertyChangedEventManager.AddHandler(source, handler, PropertyHelper.GetPropertyName(property));
    }

    public static void RemovePropertyChangedHandler<TSource, TProperty>(this TSource source, Expression<Func<TSource, TProperty>> property, EventHandler<PropertyChangedEventArgs> handler)
        where TSource : INotifyPropertyChanged
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }
        ArgumentNullException.ThrowIfNull(property, nameof(property));
        ArgumentNullException.ThrowIfNull(handler, nameof(handler));

        PropertyChangedEventManager.RemoveHandler(source, handler, PropertyHelper.GetPropertyName(property));
    }

    public static IObservable<EventPattern<PropertyChangedEventArgs>> ObservePropertyChanged(this INotifyPropertyChanged source)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));

        return Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => source.PropertyChanged += h, h => source.PropertyChanged -= h);
    }

    /// <summary>
    /// Emits the current value, then re-reads the property after each PropertyChanged that names it
    /// or names nothing; a null or empty name means all properties changed. DistinctUntilChanged
    /// drops re-reads equal to the last value, e.g. an empty-name event that leaves the value
    /// unchanged emits nothing.
    /// </summary>
    public static IObservable<TProperty> ObserveProperty<TSource, TProperty>(this TSource source, Expression<Func<TSource, TProperty>> property) where TSource : INotifyPropertyChanged
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }
        ArgumentNullException.ThrowIfNull(property, nameof(property));

        string propertyName = PropertyHelper.GetPropertyName(property);
        // The lambda is compiled once per call and the result reused for every read, not compiled
        // again for each event.
        Func<TSource, TProperty> propertySelector = property.Compile();

        IObservable<TProperty> baseObservable = source.ObservePropertyChanged()
            .Where(e => string.IsNullOrEmpty(e.EventArgs.PropertyName) || e.EventArgs.PropertyName == propertyName)
            .Select(e => propertySelector(source));

        // Observable.Create defers the StartWith read to subscribe time, so a subscriber added
        // later sees the value current then, not at the time of this call.
        return Observable.Create<TProperty>(observer => baseObservable
            .StartWith(propertySelector(source))
            .DistinctUntilChanged()
            .Subscribe(observer));
    }
}
