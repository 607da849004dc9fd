/*
 * Defines the thread filter that selects every thread in a session database. Its table step
 * creates a temporary view over all rows of Threads and returns a table object whose disposal
 * drops that view.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Data.Views;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class AllThreadFilter : ThreadFilter
{
    public AllThreadFilter(ISessionDatabase database)
        : base(database, Strings.AllThreads, ThreadFilterResourceKeys.AllThreadFilterIcon)
    {
    }

    protected override async Task<IThreadFilterTable> CreateDataStructuresAsync(
        ISessionDatabaseConnection connection,
        string tableName,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(connection);
        ArgumentNullException.ThrowIfNull(tableName);

        // There is no where clause, so the view exposes every Id in Threads and a join against it
        // keeps all rows.
        await connection.ExecuteNonQueryAsync($"""
                create temporary view "{tableName}" as
                select Id from Threads
                """, cancellationToken)
            .ConfigureAwait(false);

        return new ThreadFilterTable(connection, tableName, () =>
        {
            return connection.ExecuteNonQueryAsync($"""drop view "{tableName}" """);
        });
    }
}
