/*
 * A lock taken synchronously or asynchronously, both cancellable, whose IsLocked state is exposed
 * through property-change notification for binding.
 */
using System.ComponentModel;
using System.Threading;
using Nito.AsyncEx;

namespace WelvoTec.UI.Core.Mvvm;

internal interface IBindableLock : INotifyPropertyChanged
{
    bool IsLocked { get; }

    IDisposable Lock(CancellationToken cancellationToken = default);
    AwaitableDisposable<IDisposable> LockAsync(CancellationToken cancellationToken = default);
}
