/*
 * Builds a thread filter from explicit process ids and thread ids. Table creation fills two
 * temporary id tables named after the requested table. It then defines a view returning every
 * thread of the listed processes plus every listed thread. The returned table object drops the
 * view and both id tables when disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Data.Views;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class MultipleThreadFilter : ThreadFilter
{
    private readonly long[] processIds;
    private readonly long[] threadIds;

    public MultipleThreadFilter(
        ISessionDatabase database,
        IEnumerable<long> processIds,
        IEnumerable<long> threadIds)
        : base(database, Strings.MultipleThreads, ThreadFilterResourceKeys.MultipleThreadFilterIcon)
    {
        ArgumentNullException.ThrowIfNull(processIds);
        ArgumentNullException.ThrowIfNull(threadIds);

        // Duplicates are removed here because each id becomes a primary key row in CreateIdTable,
        // where a repeated id would break the insert.
        this.processIds = processIds.Distinct().ToArray();
        this.threadIds = threadIds.Distinct().ToArray();
    }

    protected override async Task<IThreadFilterTable> CreateDataStructuresAsync(
        ISessionDatabaseConnection connection,
        string tableName,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(connection);
        ArgumentNullException.ThrowIfNull(tableName);

        // For the table name SelectedThreads this gives SelectedThreads_Processes and
        // SelectedThreads_Threads.
        var processTableName = tableName + "_Processes";
        var threadTableName = tableName + "_Threads";

        await CreateIdTable(connection, processTableName, this.processIds, cancellationToken);
        await CreateIdTable(connection, threadTableName, this.threadIds);

        // Union also removes duplicates. If process 7 and thread 42 are both listed and 42 belongs
        // to process 7, Id 42 appears once.
        await connection.ExecuteNonQueryAsync($"""
            create temporary view "{tableName}" as
            select t.Id
            from Threads t
            inner join {processTableName} p on p.Id = t.ProcessId
            union
            select Id from {threadTableName}
            """);

        return new ThreadFilterTable(connection, tableName, async () =>
        {
            // The view is dropped first because it refers to both id tables.
            await connection.ExecuteNonQueryAsync($"""drop view "{tableName}" """);
            await connection.ExecuteNonQueryAsync($"""drop table "{processTableName}" """);
            await connection.ExecuteNonQueryAsync($"""drop table "{threadTableName}" """);
        });
    }

    private async Task CreateIdTable(
        ISessionDatabaseConnection connection,
        string tableName,
        long[] ids,
        CancellationToken cancellationToken = default)
    {
        await connection.ExecuteNonQueryAsync($"""
            create temporary table "{tableName}" (Id INTEGER PRIMARY KEY NOT NULL)
            """, cancellationToken)
            .ConfigureAwait(false);

        // An empty id list still leaves an empty table, so that side of the view simply yields no
        // rows.
        if (ids.Length > 0)
        {
            await connection.ExecuteNonQueriesAsync($"""
                insert into "{tableName}" (Id) values (@Id)
                """, ids.Order().Select(id => new { Id = id }))
                .ConfigureAwait(false);
        }
    }
}
