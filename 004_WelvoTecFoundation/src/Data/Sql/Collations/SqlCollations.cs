/*
 * Single entry point that registers every custom collation on a SQLite connection, which here is
 * only the current-culture one.
 */
using System;
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Sql.Collations;

internal static class SqlCollations
{
    public static void Register(SqliteConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        CurrentCultureCollation.Register(connection);
    }
}
