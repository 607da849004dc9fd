/*
 * Delays showing a loading indicator so that brief loads do not flash it. A true (loading) value
 * is held for LoadingIndicatorDelay. A false value passes without waiting and cancels a pending
 * true.
 */
using System.Reactive;
using System.Reactive.Linq;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Core.Helpers;

internal static class UserExperienceHelper
{
    public static TimeSpan LoadingIndicatorDelay { get; } = TimeSpan.FromMilliseconds(100);

    public static IObservable<bool> DelayLoadingIndicator(this Scope isLoadingScope)
    {
        ArgumentNullException.ThrowIfNull(isLoadingScope, nameof(isLoadingScope));

        return DelayLoadingIndicator(isLoadingScope.ObserveProperty(s => s.IsEntered));
    }

    public static IObservable<bool> DelayLoadingIndicator(IObservable<bool> isLoadingSource)
    {
        ArgumentNullException.ThrowIfNull(isLoadingSource, nameof(isLoadingSource));

        // Throttle uses a duration chosen per value. If loading ends within 100 ms, the pending
        // true is dropped and only false is emitted, e.g. a 60 ms load never shows the indicator.
        // The thread delivering a true value must have a SynchronizationContext for the timer's
        // scheduler.
        return isLoadingSource
            .DistinctUntilChanged()
            .Throttle(isLoading => isLoading
                ? Observable.Timer(LoadingIndicatorDelay, ObservableHelper.CreateCurrentContextScheduler())
                : Observable.Return(0L));
    }
}
