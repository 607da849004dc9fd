/*
 * Builds a filter on a fresh connection to the builder's own database, inside a read-mode
 * transaction. The connection and transaction are disposed when the method returns. The filters
 * keep only the database, not the connection, so the result stays usable afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.Foundation.Data;

namespace WelvoTec.UI.Modules.Data.Interfaces;

internal static class ThreadFilterBuilderExtensions
{
    public static async Task<IThreadFilter> CreateFilterAsync(
        this IThreadFilterBuilder filterBuilder,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(filterBuilder);

        await using var connection = await filterBuilder.Database.OpenConnectionAsync(cancellationToken).ConfigureAwait(false);
        await using var transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken).ConfigureAwait(false);

        return await filterBuilder.CreateFilterAsync(connection, cancellationToken);
    }
}
