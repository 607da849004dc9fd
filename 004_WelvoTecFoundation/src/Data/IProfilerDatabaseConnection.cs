/*
 * A connection over a SQLite database file. It exposes the file's headers, transactions opened
 * with a read or write lock mode, and helpers that run SQL text with an optional parameter object.
 * Query helpers map each row into a new TResult, so result types need a parameterless constructor.
 * The raw SqliteConnection stays reachable for anything the helpers do not cover.
 */
using Microsoft.Data.Sqlite;

using System.Threading;

namespace WelvoTec.Foundation.Data;

public interface IProfilerDatabaseConnection : IDisposable
{
    IProfilerDatabaseHeaders Headers { get; }

    long LastInsertRowId { get; }

    IProfilerDatabaseTransaction BeginTransaction(LockMode lockMode);

    /// <summary>
    /// The setter is internal, so only this assembly can attach or clear the active transaction.
    /// </summary>
    IProfilerDatabaseTransaction? Transaction { get; internal set; }

    SqliteConnection UnderlyingConnection { get; }

    int ExecuteNonQuery(string commandText);

    int ExecuteNonQuery(string commandText, object parameterValues);

    /// <summary>
    /// Runs one command text once for each item in parameterValues and returns an int.
    /// </summary>
    int ExecuteNonQueries<TParameter>(string commandText, IEnumerable<TParameter> parameterValues, CancellationToken cancellationToken = default);

    IEnumerable<TResult> ExecuteQuery<TResult>(string commandText) where TResult : new();

    IEnumerable<TResult> ExecuteQuery<TResult>(string commandText, object parameterValues) where TResult : new();

    TResult ExecuteScalar<TResult>(string commandText);

    TResult ExecuteScalar<TResult>(string commandText, object parameterValues);

    /// <summary>
    /// The Try forms report through their bool result whether a scalar was obtained, instead of
    /// returning it directly.
    /// </summary>
    bool TryExecuteScalar<TResult>(string commandText, out TResult result);

    bool TryExecuteScalar<TResult>(string commandText, object parameterValues, out TResult result);
}
