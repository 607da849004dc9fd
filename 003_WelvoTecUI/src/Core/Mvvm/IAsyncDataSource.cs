/*
 * Sources push deferred values through an observable; each value loads asynchronously, with
 * progress reporting and cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Mvvm;

internal interface IAsyncData<T>
{
    Task<T> GetValueAsync(IProgress<IProgressInfo> progress, CancellationToken cancellationToken);
}

internal interface IAsyncDataSource<T>
{
    IObservable<IAsyncData<T>> Data { get; }
}
