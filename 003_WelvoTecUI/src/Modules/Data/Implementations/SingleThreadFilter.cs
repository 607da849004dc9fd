/*
 * Thread filter for exactly one thread. Its view is a one-row constant select of the stored thread
 * row Id, so it does not read the Threads table at all. Disposing the returned table drops that
 * view.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.Foundation.Data.Entities;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Data.Views;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class SingleThreadFilter : ThreadFilter
{
    public long ThreadId { get; }

    public SingleThreadFilter(ISessionDatabase database, ThreadRow thread)
        : base(database, FormatDisplayName(thread.SystemThreadId, thread.Name), ThreadFilterResourceKeys.SingleThreadFilterIcon)
    {
        ArgumentNullException.ThrowIfNull(thread);

        ThreadId = thread.Id;
    }

    /// <summary>
    /// Blank or whitespace names fall back to the unnamed-thread string. For example, name worker
    /// with system id 5120 gives worker (5120).
    /// </summary>
    private static string FormatDisplayName(int systemThreadId, string? threadName)
    {
        var n = string.IsNullOrWhiteSpace(threadName) ? Strings.UnnamedThread : threadName;
        return $"{n} ({systemThreadId})";
    }

    protected override async Task<IThreadFilterTable> CreateDataStructuresAsync(
        ISessionDatabaseConnection connection,
        string tableName,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(connection);
        ArgumentNullException.ThrowIfNull(tableName);

        // Invariant formatting keeps the id a plain numeric SQL literal whatever the current
        // culture.
        await connection.ExecuteNonQueryAsync($"""
            create temporary view "{tableName}" as
            select {ThreadId.ToString(CultureInfo.InvariantCulture)} as Id
            """, cancellationToken)
            .ConfigureAwait(false);

        return new ThreadFilterTable(connection, tableName, () =>
        {
            return connection.ExecuteNonQueryAsync($"""drop view "{tableName}" """);
        });
    }
}
