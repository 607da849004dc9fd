/*
 * Creates a filter's table under the fixed name SelectedThreads, through the same checks as the
 * named overload. Because the name is fixed, a connection can hold only one such table until that
 * table is disposed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

internal static class ThreadFilterExtensions
{
    public static async Task<IThreadFilterTable> CreateTableAsync(
        this IThreadFilter threadFilter,
        ISessionDatabaseConnection connection,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(threadFilter);
        ArgumentNullException.ThrowIfNull(connection);

        return await threadFilter.CreateTableAsync(connection, "SelectedThreads", cancellationToken);
    }
}
