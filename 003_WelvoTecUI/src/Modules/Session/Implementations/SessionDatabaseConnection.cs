using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Nito.AsyncEx;
using WelvoTec.Foundation.Data;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Session.Interfaces;
namespace WelvoTec.UI.Modules.Session.Implementations;

/// <summary>
///   Provides a profiler session database connection.
/// </summary>
internal class SessionDatabaseConnection : ISessionDatabaseConnection
{
    /// <summary>
    ///   The underlying database.
    /// </summary>
    readonly IProfilerDatabase underlyingDatabase;

    /// <summary>
    ///   Provides a cancellation token which aborts all operations on the underlying database.
    /// </summary>
    readonly CancellationToken cancellationToken;

    /// <summary>
    ///   Invoked when the connection has been disposed.
    /// </summary>
    readonly Action onDisposed;

    /// <summary>
    ///   The actions to perform on the database.
    /// </summary>
    readonly AsyncProducerConsumerQueue<Action<IProfilerDatabaseConnection>> actions = new();

    /// <summary>
    ///   <c>true</c> if the profiler database connection has been disposed; <c>false</c> otherwise.
    /// </summary>
    bool disposed;

    /// <summary>
    ///   The reentrancy guard.
    /// </summary>
    readonly ReentrancyGuard reentrancyGuard = new();

    /// <summary>
    ///   Creates a new instance of the <see cref="SessionDatabaseConnection" /> class.
    /// </summary>
    /// <param name="database">
    ///   The profiler session database data.
    /// </param>
    /// <param name="underlyingDatabase">
    ///   The underlying database.
    /// </param>
    /// <param name="cancellationToken">
    ///   Provides a cancellation token which aborts all operations on the underlying database.
    /// </param>
    /// <param name="onDisposed">
    ///   Invoked when the connection has been disposed.
    /// </param>
    public SessionDatabaseConnection(ISessionDatabase database, IProfilerDatabase underlyingDatabase, CancellationToken cancellationToken, Action onDisposed)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
        this.underlyingDatabase = underlyingDatabase ?? throw new ArgumentNullException(nameof(underlyingDatabase));
        this.cancellationToken = cancellationToken;
        this.onDisposed = onDisposed ?? throw new ArgumentNullException(nameof(onDisposed));
    }

    /// <summary>
    ///   Performs operations on the background worker task.
    /// </summary>
    /// <param name="startCompletionSource">
    ///   A completion source for when the connection has been opened or the open operation has failed or was canceled.
    /// </param>
    /// <param name="startCancellationToken">
    ///   A cancellation token for the open operation.
    /// </param>
    /// <returns>
    ///   A <see cref="Task" /> which completes when the background worker has been stopped.
    /// </returns>
    async Task WorkerTaskAsync(TaskCompletionSource startCompletionSource, CancellationToken startCancellationToken)
    {
        // A null connection means the start completion source has already been completed as
        // canceled or failed, so there is nothing to dispose and the worker simply ends.
        var connection = OpenConnection(startCompletionSource, startCancellationToken);
        if (connection == null)
            return;

        try
        {
            // The loop ends only after CompleteAdding has been called and every queued action has
            // run, so actions enqueued before disposal still execute on this connection.
            while (await actions.OutputAvailableAsync())
            {
                var action = await actions.DequeueAsync();
                // PerformConnectionAction reports every failure through its own completion source,
                // so an action failing here does not stop the loop for later actions.
                action(connection);
            }
        }
        finally
        {
            // The same lock is taken by InterruptDatabaseOperation, so a cancellation callback
            // cannot interrupt the handle while it is being disposed.
            lock (connection)
            {
                connection.Dispose();
            }
        }
    }

    /// <summary>
    ///   Opens a database connection.
    /// </summary>
    /// <param name="completionSource">
    ///   A completion source for when the connection has been opened or the open operation has failed or was canceled.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the open operation if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="IProfilerDatabaseConnection" /> or <c>null</c> if the connection could not be opened or the database has
    ///   been canceled.
    /// </returns>
    IProfilerDatabaseConnection? OpenConnection(TaskCompletionSource completionSource, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            completionSource.SetCanceled(cancellationToken);
            return null;
        }

        try
        {
            var connection = underlyingDatabase.OpenConnection();
            completionSource.SetResult();
            return connection;
        }
        catch (OperationCanceledException ex)
        {
            completionSource.SetCanceled(ex.CancellationToken);
        }
        catch (Exception ex)
        {
            completionSource.SetException(ex);
        }

        return null;
    }

    /// <summary>
    ///   Invokes an action on the connection thread.
    /// </summary>
    /// <param name="action">
    ///   The action.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task" /> which completes when the action has completed.
    /// </returns>
    async Task InvokeOnConnectionThreadAsync(Action<IProfilerDatabaseConnection> action, CancellationToken cancellationToken)
    {
        await InvokeOnConnectionThreadAsync(connection =>
        {
            action(connection);
            return false;
        }, cancellationToken);
    }

    /// <summary>
    ///   Invokes an action on the connection thread.
    /// </summary>
    /// <typeparam name="TResult">
    ///   The result type of the action's computation.
    /// </typeparam>
    /// <param name="action">
    ///   The action.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task{TResult}" /> which completes when the action has completed.
    /// </returns>
    async Task<TResult?> InvokeOnConnectionThreadAsync<TResult>(Func<IProfilerDatabaseConnection, TResult> action, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        if (workerTask == null)
        {
            var startCompletionSource = new TaskCompletionSource();
            // The worker gets CancellationToken.None so Task.Run always starts it; the caller's
            // token is passed only as the open token, and cancellation is reported through the
            // start completion source.
            var createdWorkerTask = Task.Run(() => WorkerTaskAsync(startCompletionSource, cancellationToken), CancellationToken.None);
            // Awaiting here rethrows a failed or canceled open to the caller, and workerTask stays
            // null so the next call tries to open again.
            await startCompletionSource.Task;

            // Only assign the task after it has successfully opened the connection; otherwise, a subsequent call to this method
            // could result in it not awaiting the task even though it failed to start.
            workerTask = createdWorkerTask;
        }

        // The action runs on the worker, but its result or failure comes back through this
        // completion source rather than through the queue.
        var actionCompletionSource = new TaskCompletionSource<TResult>();
        // If the token is canceled while waiting to enqueue, the action is never queued and the
        // caller sees the cancellation from EnqueueAsync.
        await actions.EnqueueAsync(connection => PerformConnectionAction(connection, action, actionCompletionSource, cancellationToken), cancellationToken);
        return await actionCompletionSource.Task;
    }

    /// <summary>
    ///   Invokes an action on the connection thread.
    /// </summary>
    /// <param name="connection">
    ///   The database connection.
    /// </param>
    /// <param name="action">
    ///   The action to perform on the connection thread.
    /// </param>
    /// <param name="completionSource">
    ///   The completion source for the action.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    static void PerformConnectionAction<TResult>(IProfilerDatabaseConnection connection, Func<IProfilerDatabaseConnection, TResult> action, TaskCompletionSource<TResult> completionSource, CancellationToken cancellationToken)
    {
        // An action that was queued but whose token was canceled before its turn is skipped
        // without touching the connection.
        if (cancellationToken.IsCancellationRequested)
        {
            completionSource.SetCanceled(cancellationToken);
            return;
        }

        try
        {
            TResult result;
            // While the action runs, canceling the token interrupts the native SQLite statement;
            // disposing the registration before SetResult stops a late interrupt from hitting the
            // next action.
            using (cancellationToken.Register(() => InterruptDatabaseOperation(connection)))
            {
                result = action(connection);
            }
            completionSource.SetResult(result);
        }
        catch (SqliteException ex) when (ex.SqliteErrorCode == SQLitePCL.raw.SQLITE_INTERRUPT && cancellationToken.IsCancellationRequested)
        {
            completionSource.SetCanceled(cancellationToken);
        }
        catch (OperationCanceledException ex)
        {
            completionSource.SetCanceled(ex.CancellationToken);
        }
        catch (Exception ex)
        {
            completionSource.SetException(ex);
        }
    }

    /// <summary>
    ///   Interrupts a database operation.
    /// </summary>
    /// <param name="connection">
    ///   The database connection.
    /// </param>
    static void InterruptDatabaseOperation(IProfilerDatabaseConnection connection)
    {
        lock (connection)
        {
            var underlyingConnection = connection.UnderlyingConnection;
            // An interrupt is sent only while the connection is still open, because the worker may
            // already have disposed it.
            if (underlyingConnection.State != System.Data.ConnectionState.Closed)
                SQLitePCL.raw.sqlite3_interrupt(underlyingConnection.Handle);
        }

    }

    #region ISessionDatabaseConnection Members

    /// <summary>
    ///   The profiler session database data.
    /// </summary>
    public ISessionDatabase Database { get; }

    /// <summary>
    ///   The background worker task that performs operations on the database.
    /// </summary>
    Task? workerTask;

    /// <summary>
    ///   Disposes of resources used by the database connection.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        // The reentrancy guard stops DisposeAsync from being re-entered while it awaits the
        // worker.
        using var guard = reentrancyGuard.Enter();

        if (disposed)
            return;

        // Completing the queue lets the worker drain the remaining actions and then leave its
        // loop; later enqueues are refused.
        actions.CompleteAdding();

        if (workerTask != null)
            await workerTask;

        // The flag is set only after the worker has finished, so the InvokeAsync calls still in
        // the queue are not rejected while they drain.
        disposed = true;

        onDisposed();
    }

    /// <summary>
    ///   Checks whether the connection has been disposed.
    /// </summary>
    void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    /// <summary>
    ///   Begins a new database transaction.
    /// </summary>
    /// <param name="lockMode">
    ///   The database transaction lock mode.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the transaction if it is canceled.
    /// </param>
    /// <returns>
    ///   The database transaction.
    /// </returns>
    public async Task<ISessionDatabaseTransaction> BeginTransactionAsync(LockMode lockMode, CancellationToken cancellationToken = default)
    {
        // The transaction is started on the worker thread, and the wrapper sends commit, rollback
        // and dispose back through this same connection.
        var transaction = await InvokeAsync(context => context.Connection.BeginTransaction(lockMode), cancellationToken);

        return new SessionDatabaseTransaction(this, transaction);
    }

    /// <summary>
    ///   Invokes an action with a database connection on the connection thread.
    /// </summary>
    /// <param name="action">
    ///   The action.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task" /> which completes when the action has completed.
    /// </returns>
    public async Task InvokeAsync(Action<ISessionDatabaseInvokeContext> action, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(action);

        using var guard = reentrancyGuard.Enter();
        CheckDisposed();

        // The linked token cancels when either the connection-wide token or the caller's token is
        // canceled, and it is also passed to the action through the context.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(this.cancellationToken, cancellationToken);
        // The context is rebuilt for each call, so its lazily created readers live only for this
        // one action.
        await InvokeOnConnectionThreadAsync(connection => action(new SessionDatabaseInvokeContext(connection, Database.Objects, cts.Token)), cts.Token);
    }

    /// <summary>
    ///   Invokes an action with a database connection on the connection thread.
    /// </summary>
    /// <typeparam name="TResult">
    ///   The result type of the function's computation.
    /// </typeparam>
    /// <param name="action">
    ///   The action.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   A <see cref="Task{TResult}" /> which completes when the action has completed.
    /// </returns>
    public async Task<TResult?> InvokeAsync<TResult>(Func<ISessionDatabaseInvokeContext, TResult> action, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(action);

        using var guard = reentrancyGuard.Enter();
        CheckDisposed();

        using var cts = CancellationTokenSource.CreateLinkedTokenSource(this.cancellationToken, cancellationToken);
        return await InvokeOnConnectionThreadAsync(connection => action(new SessionDatabaseInvokeContext(connection, Database.Objects, cts.Token)), cts.Token);
    }

    #endregion
}
