/*
 * Backs SQLite's REGEXP operator with .NET regular expressions.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Sql.Functions;

internal static class RegexpOperator
{
    public const string Name = "regexp";

    public static void Register(SqliteConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // SQLite rewrites X REGEXP Y as regexp(Y, X), which is why the pattern is the first
        // argument.
        connection.CreateFunction<string, string, bool?>(Name, Invoke, isDeterministic: true);
    }

    public static bool? Invoke(string pattern, string input)
    {
        // A null on either side gives SQL null. The match is unanchored, so a hit anywhere in the
        // input counts.
        if (pattern == null || input == null)
            return null;

        return Regex.Match(input, pattern).Success;
    }
}
