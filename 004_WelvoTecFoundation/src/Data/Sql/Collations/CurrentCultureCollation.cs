/*
 * Registers a SQLite collation named CURRENT_CULTURE that orders strings with .NET
 * culture-sensitive comparison.
 */
using System;
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Sql.Collations;

internal static class CurrentCultureCollation
{
    public const string Name = "CURRENT_CULTURE";

    public static void Register(SqliteConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // Registration applies to this connection only, so each connection needs its own call.
        connection.CreateCollation(Name, Compare);
    }

    /// <summary>
    /// Reads the calling thread's current culture at each comparison.
    /// </summary>
    public static int Compare(string a, string b)
        => string.Compare(a, b, StringComparison.CurrentCulture);
}
