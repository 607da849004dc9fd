/*
 * Exposes .NET file name extraction to SQL as path_filename, returning the part of a path after
 * its last directory separator.
 */
using System;
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Sql.Functions;

internal static class PathFileNameFunction
{
    public const string Name = "path_filename";

    public static void Register(SqliteConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // Marked deterministic because the result depends only on the argument.
        connection.CreateFunction<string, string>(Name, Invoke, isDeterministic: true);
    }

    public static string Invoke(string path)
        => System.IO.Path.GetFileName(path);
}
