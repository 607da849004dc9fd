/*
 * Collects a thread selection and turns it into the narrowest matching filter. Callers add all
 * threads, process ids or thread ids, then call CreateFilterAsync with a connection to the
 * builder's database. A selection of a single item reads its row from the database to build a
 * display name; the other cases run no query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class ThreadFilterBuilder : IThreadFilterBuilder
{
    private bool allThreads;
    /// <summary>
    /// Sets ignore repeated additions, so adding the same id twice counts once in the size checks
    /// below.
    /// </summary>
    private readonly HashSet<long> processIds = [];
    private readonly HashSet<long> threadIds = [];

    public ThreadFilterBuilder(ISessionDatabase database)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
    }

    public ISessionDatabase Database { get; }

    public void AddAllThreads()
    {
        allThreads = true;
    }

    public void AddProcess(long processId)
    {
        processIds.Add(processId);
    }

    public void AddThread(long threadId)
    {
        threadIds.Add(threadId);
    }

    public async Task<IThreadFilter> CreateFilterAsync(
            ISessionDatabaseConnection connection,
            CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(connection);

        if (!ReferenceEquals(connection.Database, Database))
        {
            throw new ArgumentException("The connection does not match the filter builder database.", nameof(connection));
        }

        // The all-threads flag wins over any ids added before or after it.
        if (allThreads)
        {
            return new AllThreadFilter(connection.Database);
        }

        // With exactly one id in total, one process gives a process filter and one thread gives a
        // single-thread filter.
        if (processIds.Count + threadIds.Count == 1)
        {
            if (processIds.Count > 0)
            {
                return await CreateProcessThreadFilterAsync(connection, cancellationToken);
            }

            return await CreateSingleThreadFilterAsync(connection, cancellationToken);
        }

        // This case covers two or more ids, or none at all. With no ids and no all-threads flag,
        // the filter's view yields no threads.
        return new MultipleThreadFilter(connection.Database, processIds, threadIds);
    }

    private async Task<IThreadFilter> CreateProcessThreadFilterAsync(
        ISessionDatabaseConnection connection,
        CancellationToken cancellationToken)
    {
        // First throws if no Processes row has the given Id, so an unknown id makes filter
        // creation fail.
        var process = (await connection
            .ExecuteQueryAsync<Foundation.Data.Entities.ProcessRow>("""select * from Processes where Id = @Id""",
                new { Id = processIds.First() }, cancellationToken)
            .ConfigureAwait(false))
            .First();

        return new ProcessThreadFilter(connection.Database, process);
    }

    private async Task<IThreadFilter> CreateSingleThreadFilterAsync(
        ISessionDatabaseConnection connection,
        CancellationToken cancellationToken)
    {
        var thread = (await connection
            .ExecuteQueryAsync<Foundation.Data.Entities.ThreadRow>("""select * from Threads where Id = @Id""",
                new { Id = threadIds.First() }, cancellationToken)
            .ConfigureAwait(false))
            .First();

        return new SingleThreadFilter(connection.Database, thread);
    }
}
