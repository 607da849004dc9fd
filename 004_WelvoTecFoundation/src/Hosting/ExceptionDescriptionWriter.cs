/*
 * Deduplicates exception descriptions by type instance and message, giving each distinct pair a
 * sequential id from an in-memory map and queueing one insert per new pair on the shared async
 * data writer. A repeated pair gets its earlier id back and queues no second write, so callers
 * always receive an id at once even though the row is written later.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.Foundation.Hosting;

internal class ExceptionDescriptionWriter
{
    private readonly AsyncDataWriter dataWriter;
    /// <summary>
    /// Maps each distinct (TypeInstanceId, Message) pair to its id; record equality compares both
    /// values, so two null messages for the same type instance count as one key.
    /// </summary>
    private readonly Dictionary<ExceptionDescriptionKey, long> exceptionDescriptionIds = new();

    /// <summary>
    /// Ids start at 1 and grow by one per new pair, so the third distinct pair gets 3.
    /// </summary>
    private long nextExceptionDescriptionId = 1;

    public ExceptionDescriptionWriter(AsyncDataWriter dataWriter)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
    }

    public async Task<long> AddExceptionDescriptionAsync(AddExceptionDescriptionRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        var key = new ExceptionDescriptionKey(request.TypeInstanceId, request.Message);

        if (exceptionDescriptionIds.TryGetValue(key, out var exceptionDescriptionId))
        {
            return exceptionDescriptionId;
        }

        // The id is reserved and recorded before the await, so a later call with the same key
        // returns it even while its insert is still queued.
        exceptionDescriptionId = nextExceptionDescriptionId++;
        exceptionDescriptionIds.Add(key, exceptionDescriptionId);

        await dataWriter.EnqueueAsync(connection =>
        {
            connection.ExecuteNonQuery(@"
                    insert into ExceptionDescriptions
                    (Id, TypeInstanceId, Message)
                    values (@Id, @TypeInstanceId, @Message)",
                new
                {
                    Id = exceptionDescriptionId,
                    key.TypeInstanceId,
                    key.Message,
                });
        }, CancellationToken.None).ConfigureAwait(false);

        return exceptionDescriptionId;
    }

    private record ExceptionDescriptionKey(long? TypeInstanceId, string? Message);
}
