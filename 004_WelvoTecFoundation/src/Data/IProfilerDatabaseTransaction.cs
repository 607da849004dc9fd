/*
 * A transaction on one profiler connection that is committed or rolled back; its SqliteTransaction
 * is visible only internally.
 */
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data;

public interface IProfilerDatabaseTransaction : IDisposable
{
    IProfilerDatabaseConnection Connection { get; }

    internal SqliteTransaction UnderlyingTransaction { get; }

    void Commit();

    void Rollback();
}
