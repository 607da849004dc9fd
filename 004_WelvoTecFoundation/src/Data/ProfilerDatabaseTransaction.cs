/*
 * Wraps a SQLite transaction and ties it to the connection that holds it. Read mode begins a
 * deferred transaction, while any other mode takes the write lock when it begins. Commit, Rollback
 * and Dispose each detach the transaction from its connection, so that connection can begin a new
 * one.
 */
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data;

public class ProfilerDatabaseTransaction : IProfilerDatabaseTransaction
{
    private bool disposed;

    internal ProfilerDatabaseTransaction(
        IProfilerDatabaseConnection connection,
        LockMode lockMode)
    {
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));

        // Only Read is deferred; Write and any other mode begin with the write lock taken at once.
        bool deferredTransaction = lockMode == LockMode.Read;

        UnderlyingTransaction = connection.UnderlyingConnection.BeginTransaction(deferredTransaction);
    }

    public IProfilerDatabaseConnection? Connection { get; private set; }

    internal SqliteTransaction UnderlyingTransaction { get; }
    SqliteTransaction IProfilerDatabaseTransaction.UnderlyingTransaction => UnderlyingTransaction;

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                // Disposing a transaction that was never committed rolls it back; after a commit
                // or rollback this only releases resources.
                UnderlyingTransaction.Dispose();
                Complete();
            }

            disposed = true;
        }
    }

    private void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    public void Commit()
    {
        CheckDisposed();

        UnderlyingTransaction.Commit();
        Complete();
    }

    public void Rollback()
    {
        CheckDisposed();

        UnderlyingTransaction.Rollback();
        Complete();
    }

    private void Complete()
    {
        // Runs once per transaction: after the first call Connection is null, so later calls from
        // Dispose do nothing.
        if (Connection is not null)
        {
            Connection.Transaction = null;
            Connection = null;
        }
    }
}
