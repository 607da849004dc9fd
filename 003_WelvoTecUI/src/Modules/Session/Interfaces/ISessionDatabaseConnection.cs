/*
 * An asynchronously disposable connection to a session database that can begin a transaction with
 * a lock mode or run actions against an invoke context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionDatabaseConnection : IAsyncDisposable
{
    ISessionDatabase Database { get; }

    Task<ISessionDatabaseTransaction> BeginTransactionAsync(LockMode lockMode,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// Each overload returns a task, and the generic overload passes back the result of the action.
    /// </summary>
    Task InvokeAsync(Action<ISessionDatabaseInvokeContext> action,
        CancellationToken cancellationToken = default);
    Task<TResult> InvokeAsync<TResult>(Func<ISessionDatabaseInvokeContext, TResult> action,
        CancellationToken cancellationToken = default);
}
