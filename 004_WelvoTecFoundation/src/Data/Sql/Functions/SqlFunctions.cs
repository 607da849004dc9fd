/*
 * Registers every custom SQL function on a SQLite connection. SqlStatements' queries call
 * snapshot_interpolate, so this must run on a connection before those queries execute.
 */
using System;
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Sql.Functions;

internal static class SqlFunctions
{
    public static void Register(SqliteConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        PathFileNameFunction.Register(connection);
        RegexpOperator.Register(connection);
        SnapshotInterpolateFunction.Register(connection);
    }
}
