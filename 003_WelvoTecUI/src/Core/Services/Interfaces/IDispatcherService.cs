using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines methods used to interface with the system user interface thread.
/// </summary>
internal interface IDispatcherService
{
    /// <summary>
    /// Asynchronously executes the specified <see cref="Action"/> on the system user interface thread.
    /// </summary>
    Task InvokeOnUIThreadAsync(Action action, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously executes the specified <see cref="Func{T}"/> on the system user interface thread.
    /// </summary>
    Task<TResult> InvokeOnUIThreadAsync<TResult>(Func<TResult> action, CancellationToken cancellationToken = default);
}
