/*
 * Thread filter limited to the threads of one process. The display name is built from the process
 * row before the base constructor runs. Table creation defines a temporary view of the thread Ids
 * whose ProcessId matches the stored row Id.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.Foundation.Data.Entities;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Data.Views;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class ProcessThreadFilter : ThreadFilter
{
    public long ProcessId { get; }

    /// <summary>
    /// A null process is rejected inside the base constructor argument, before FormatDisplayName
    /// reads it. ProcessId keeps the database row Id, not SystemProcessId.
    /// </summary>
    public ProcessThreadFilter(ISessionDatabase database, ProcessRow process)
        : base(database, FormatDisplayName(process
                                        ?? throw new ArgumentNullException(nameof(process))),
            ThreadFilterResourceKeys.ProcessThreadFilterIcon)
    {
        ProcessId = process.Id;
    }

    /// <summary>
    /// Example: executable path C:\apps\tool.exe with system process id 1234 gives tool.exe (1234).
    /// </summary>
    private static string FormatDisplayName(ProcessRow process)
    {
        var executableName = Path.GetFileName(process.ExecutablePath);
        return $"{executableName} ({process.SystemProcessId})";
    }

    protected override async Task<IThreadFilterTable> CreateDataStructuresAsync(
        ISessionDatabaseConnection connection,
        string tableName,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(connection);
        ArgumentNullException.ThrowIfNull(tableName);

        // The Id is formatted with the invariant culture so the SQL literal is plain digits
        // whatever the current culture.
        await connection.ExecuteNonQueryAsync($"""
            create temporary view "{tableName}" as
            select Id from Threads where ProcessId = {ProcessId.ToString(CultureInfo.InvariantCulture)}
            """, cancellationToken)
            .ConfigureAwait(false);

        return new ThreadFilterTable(connection, tableName, () =>
        {
            return connection.ExecuteNonQueryAsync($"""drop view "{tableName}" """);
        });
    }
}
