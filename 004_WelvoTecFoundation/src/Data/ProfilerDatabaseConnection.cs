/*
 * Wraps one SQLite connection and runs parameterized commands through a cache keyed by command
 * text and parameter type. Each connection allows at most one open transaction: BeginTransaction
 * records it, and the transaction clears the slot itself when it commits, rolls back or is
 * disposed. Headers are read and written through this same connection, so they take part in
 * whatever transaction is open. All public members except the constructor throw once the
 * connection is disposed.
 */
using Microsoft.Data.Sqlite;

using WelvoTec.Foundation.Data.Commands;

using SQLitePCL;

namespace WelvoTec.Foundation.Data;

public class ProfilerDatabaseConnection : IProfilerDatabaseConnection
{
    private bool disposed;
    private IProfilerDatabaseHeaders? headers;
    private readonly CommandCache commandCache = new CommandCache();

    public ProfilerDatabaseConnection(SqliteConnection underlyingConnection)
    {
        UnderlyingConnection = underlyingConnection ?? throw new ArgumentNullException(nameof(underlyingConnection));
    }

    public SqliteConnection UnderlyingConnection { get; }

    public IProfilerDatabaseTransaction? Transaction { get; internal set; }
    /// <summary>
    /// The explicit setter lets a transaction, which holds only the interface, clear this slot when
    /// it ends.
    /// </summary>
    IProfilerDatabaseTransaction? IProfilerDatabaseConnection.Transaction
    {
        get => Transaction;
        set => Transaction = value;
    }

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
                // Cached commands are disposed before the connection they were created on.
                commandCache.Dispose();
                UnderlyingConnection.Dispose();
            }

            disposed = true;
        }
    }

    private void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    public IProfilerDatabaseHeaders Headers
    {
        get
        {
            CheckDisposed();

            if (headers is null)
            {
                headers = new ProfilerDatabaseHeaders(this);
            }

            return headers;
        }
    }

    public long LastInsertRowId
    {
        get
        {
            CheckDisposed();
            // The row id of the most recent successful insert on this connection, read straight
            // from the native handle.
            return raw.sqlite3_last_insert_rowid(UnderlyingConnection.Handle);
        }
    }

    public IProfilerDatabaseTransaction BeginTransaction(LockMode lockMode)
    {
        CheckDisposed();

        // A second transaction is refused until the current one is committed, rolled back or
        // disposed, since each of these clears the slot.
        if (Transaction is not null)
        {
            throw new InvalidOperationException("Parallel transactions are not supported.");
        }

        Transaction = new ProfilerDatabaseTransaction(this, lockMode);
        return Transaction;
    }

    private NonQueryCommand GetNonQueryCommand(string commandText, Type? parameterType)
    {
        // Anonymous objects with the same property names and types share one type, so repeated
        // calls with the same text reuse one command; with no parameters the type part of the key
        // is null.
        return commandCache.GetCommand(
            commandText,
            parameterType,
            () => new NonQueryCommand(this, commandText, parameterType));
    }

    public int ExecuteNonQuery(string commandText)
    {
        CheckDisposed();

        return ExecuteNonQuery(commandText, parameterValues: null);
    }

    public int ExecuteNonQuery(string commandText, object? parameterValues)
    {
        CheckDisposed();

        ArgumentNullException.ThrowIfNull(commandText);

        return GetNonQueryCommand(commandText, parameterValues?.GetType()).Execute(parameterValues);
    }

    public int ExecuteNonQueries<TParameter>(
        string commandText,
        IEnumerable<TParameter> parameterValues,
        CancellationToken cancellationToken = default)
    {
        CheckDisposed();

        ArgumentNullException.ThrowIfNull(commandText);
        ArgumentNullException.ThrowIfNull(parameterValues);

        var res = 0;

        // One command serves every item, since the items share one parameter type.
        var command = GetNonQueryCommand(commandText, typeof(TParameter));
        foreach (var item in parameterValues)
        {
            // Cancellation is checked before each item; items already run stay applied unless the
            // surrounding transaction rolls back.
            cancellationToken.ThrowIfCancellationRequested();

            // Affected row counts are summed: three items each changing one row return 3.
            res += command.Execute(item);
        }

        return res;
    }

    public IEnumerable<TResult> ExecuteQuery<TResult>(string commandText)
        where TResult : new()
    {
        CheckDisposed();

        return ExecuteQuery<TResult>(commandText, parameterValues: null);
    }

    public IEnumerable<TResult> ExecuteQuery<TResult>(string commandText, object? parameterValues)
        where TResult : new()
    {
        CheckDisposed();

        ArgumentNullException.ThrowIfNull(commandText);

        var parameterType = parameterValues?.GetType();

        var command = commandCache.GetCommand(
            commandText,
            parameterType,
            () => new QueryCommand<TResult>(this, commandText, parameterType));

        return command.Execute(parameterValues);
    }

    public TResult ExecuteScalar<TResult>(string commandText)
    {
        CheckDisposed();

        return ExecuteScalar<TResult>(commandText, parameterValues: null);
    }

    public TResult ExecuteScalar<TResult>(string commandText, object? parameterValues)
    {
        CheckDisposed();

        if (!TryExecuteScalar<TResult>(commandText, parameterValues, out var result))
        {
            // Unlike TryExecuteScalar, a query with no result row is an error here.
            throw new InvalidOperationException("The query returned no value.");
        }

        return result;
    }

    public bool TryExecuteScalar<TResult>(string commandText, out TResult result)
    {
        CheckDisposed();

        return TryExecuteScalar(commandText, parameterValues: null, out result);
    }

    public bool TryExecuteScalar<TResult>(string commandText, object? parameterValues, out TResult result)
    {
        CheckDisposed();

        ArgumentNullException.ThrowIfNull(commandText);

        var parameterType = parameterValues?.GetType();

        var command = commandCache.GetCommand(
            commandText,
            parameterType,
            () => new ScalarCommand<TResult>(this, commandText, parameterType));

        // Returns false when the query yields no value, leaving result at its default.
        return command.Execute(parameterValues, out result);
    }
}
