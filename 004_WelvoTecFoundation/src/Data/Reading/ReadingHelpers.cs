using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Provides extension methods for reading from a profiler database.
/// </summary>
public static class ReadingHelpers
{
    /// <summary>
    /// Creates a temporary ID table in the database and fills it with the specified IDs.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> instance communicating with the profiler database.</param>
    /// <param name="tableName">The name of the table to create.</param>
    /// <param name="ids">An enumerable of key values to insert into the table.</param>
    /// <param name="cancellationToken">(Optional) The cancellation token used for this operation.</param>
    /// <returns>A <see cref="IDisposable"/> instance that drops the temporary table from the database when disposed.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="tableName"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentException"><paramref name="tableName"/> is an empty string.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="ids"/> is <see langword="null"/>.</exception>
    /// <exception cref="DataException">An error occurs while executing the SQL statement.</exception>
    public static IDisposable CreateTemporaryIdTable(this IProfilerDatabaseConnection connection, string tableName, IEnumerable<long> ids, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(connection);
        ArgumentException.ThrowIfNullOrEmpty(tableName);
        ArgumentNullException.ThrowIfNull(ids);

        // Doubling embedded quotes keeps the name a single quoted identifier; for example a"b
        // becomes "a""b".
        string quotedTableName = "\"" + tableName.Replace("\"", "\"\"") + "\"";

        // Create the table
        string createTableStatement = "create temporary table " + quotedTableName + " (Id INTEGER PRIMARY KEY NOT NULL)";
        // The table must not already exist, or the create fails before any IDs are inserted.
        connection.ExecuteNonQuery(createTableStatement);
        string dropTableStatement = "drop table " + quotedTableName;

        try
        {
            // Optimize the insert order since the ID column is clustered
            var idsToInsert = ids.OrderBy(id => id).Select(id => new { Id = id }).ToList();

            // Insert the IDs
            if (idsToInsert.Count > 0)
            {
                // Duplicate IDs fail the insert because Id is the primary key.
                string insertStatement = "insert into " + quotedTableName + " (Id) values (@Id)";
                connection.ExecuteNonQueries(insertStatement, idsToInsert, cancellationToken);
            }
        }
        catch
        {
            // Drop the table so that a later call with the same name can create it again
            connection.ExecuteNonQuery(dropTableStatement);
            throw;
        }

        // Return an object that drops the table when disposed
        return new DisposeAction(() =>
        {
            // The returned object must be disposed on the same connection, or the temporary table
            // stays until it closes.
            connection.ExecuteNonQuery(dropTableStatement);
        });
    }
}
