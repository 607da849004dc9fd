using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Session.Interfaces;
namespace WelvoTec.UI.Modules.Session.Implementations;

/// <summary>
///   Represents a profiler database transaction.
/// </summary>
internal class SessionDatabaseTransaction : ISessionDatabaseTransaction
{
    /// <summary>
    ///   The underlying profiler session database transaction.
    /// </summary>
    readonly IProfilerDatabaseTransaction underlyingTransaction;

    /// <summary>
    ///   <c>true</c> if the profiler database transaction has been disposed; <c>false</c> otherwise.
    /// </summary>
    bool disposed;

    /// <summary>
    ///   The reentrancy guard.
    /// </summary>
    readonly ReentrancyGuard reentrancyGuard = new();

    /// <summary>
    ///   Creates a new instance of the <see cref="SessionDatabaseTransaction" /> class.
    /// </summary>
    /// <param name="connection">
    ///   The profiler session database connection.
    /// </param>
    /// <param name="underlyingTransaction">
    ///   The underlying profiler session database transaction.
    /// </param>
    public SessionDatabaseTransaction(ISessionDatabaseConnection connection, IProfilerDatabaseTransaction underlyingTransaction)
    {
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        this.underlyingTransaction = underlyingTransaction ?? throw new ArgumentNullException(nameof(underlyingTransaction));
    }

    #region ISessionDatabaseTransaction Members

    /// <summary>
    ///   The profiler session database connection on which the transaction is being performed.
    /// </summary>
    public ISessionDatabaseConnection Connection { get; }

    /// <summary>
    ///   Disposes of resources used by the profiler session database transaction.
    /// </summary>
    /// <returns>
    ///   A <see cref="Task" /> which completes when the resources have been disposed.
    /// </returns>
    public async ValueTask DisposeAsync()
    {
        using var guard = reentrancyGuard.Enter();

        if (disposed)
            return;

        try
        {
            // Disposal runs on the connection thread because the underlying transaction belongs to
            // the worker's connection. It uses no cancellation token, so only the connection-wide
            // token can cancel it.
            await Connection.InvokeAsync(context => underlyingTransaction.Dispose());
        }
        catch (OperationCanceledException)
        {
        }

        disposed = true;
    }

    /// <summary>
    ///   Checks whether the transaction has been disposed.
    /// </summary>
    void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    /// <summary>
    ///   Commits the database transaction.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the transaction if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task" /> which completes when the database transaction has been committed.
    /// </returns>
    public async Task CommitAsync(CancellationToken cancellationToken = default)
    {
        using var guard = reentrancyGuard.Enter();
        CheckDisposed();

        // An already-canceled token fails here without queuing any work on the connection.
        cancellationToken.ThrowIfCancellationRequested();

        await Connection.InvokeAsync(context => underlyingTransaction.Commit(), cancellationToken);
    }

    /// <summary>
    ///   Rolls back the database transaction.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the transaction if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task" /> which completes when the database transaction has been rolled back.
    /// </returns>
    public async Task RollbackAsync(CancellationToken cancellationToken = default)
    {
        using var guard = reentrancyGuard.Enter();
        CheckDisposed();

        cancellationToken.ThrowIfCancellationRequested();

        await Connection.InvokeAsync(context => underlyingTransaction.Rollback(), cancellationToken);
    }

    #endregion
}
