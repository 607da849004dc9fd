/*
 * Builds an Rx scheduler that posts work to the calling thread's SynchronizationContext and throws
 * InvalidOperationException when that thread has none.
 */
using System.Reactive.Concurrency;

namespace WelvoTec.UI.Core.Helpers;

internal static class ObservableHelper
{
    public static IScheduler CreateCurrentContextScheduler() => new SynchronizationContextScheduler(SynchronizationContext.Current ?? throw new InvalidOperationException("Current thread does not have a synchronization context."), false);
}
