/*
 * Assigns database ids to metadata messages per module and token, keeping a map so each pair is
 * stored only once. CreateMetadataWriteOperation picks out the unseen messages, reserves and
 * records their ids immediately, and returns a delegate that later inserts the rows and appends
 * the items to the module object when run on a connection. AddMetadataAsync just queues that
 * delegate on the async data writer. GetMetadataId reads the same map, so it finds only tokens
 * already passed through CreateMetadataWriteOperation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Metadata.Serialization;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Hosting;

internal class MetadataWriter
{
    private readonly AsyncDataWriter dataWriter;
    private readonly IProfilerDatabase database;
    private readonly Dictionary<ModuleToken, long> metadataIds = new();

    private long nextMetadataId = 1;

    public MetadataWriter(AsyncDataWriter dataWriter, IProfilerDatabase database)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
        this.database = database ?? throw new ArgumentNullException(nameof(database));
    }

    /// <summary>
    /// Throws KeyNotFoundException for a pair never added; ids exist as soon as the write operation
    /// is created, before its rows reach the database.
    /// </summary>
    public long GetMetadataId(long moduleId, int token)
    {
        return metadataIds[new ModuleToken(moduleId, token)];
    }

    public async Task AddMetadataAsync(long moduleId, IEnumerable<MetadataMessage> metadataMessages, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(metadataMessages);

        var createMetadataWriteOperation = CreateMetadataWriteOperation(moduleId, metadataMessages);

        await dataWriter.EnqueueAsync(createMetadataWriteOperation, CancellationToken.None).ConfigureAwait(false);
    }

    public Action<IProfilerDatabaseConnection> CreateMetadataWriteOperation(long moduleId, IEnumerable<MetadataMessage> metadataMessages, ProfiledModule? module = null)
    {
        ArgumentNullException.ThrowIfNull(metadataMessages);

        // ToList runs the query once here, so nextMetadataId advances exactly once per new message
        // instead of again on every enumeration; the map is only updated afterwards, so the filter
        // sees just tokens from earlier batches.
        var newMetadata = metadataMessages
            .Where(m => !metadataIds.ContainsKey(new ModuleToken(moduleId, (int)m.Token)))
            .Select(m => (
                Id: nextMetadataId++,
                Token: (int)m.Token,
                Data: m.ToByteArray(),
                MetadataItem: m.ToMetadataItem()))
            .ToList();

        foreach (var metadata in newMetadata)
        {
            // If one batch holds the same token twice, both pass the filter above and this Add
            // throws ArgumentException on the second.
            metadataIds.Add(new ModuleToken(moduleId, metadata.Token), metadata.Id);
        }

        return connection =>
        {
            // A batch with nothing new writes no rows and skips the module lookup entirely.
            if (newMetadata.Count == 0)
            {
                return;
            }

            var metadataRows = newMetadata.Select(metadata => new
            {
                Id = metadata.Id,
                ModuleId = moduleId,
                Token = metadata.Token,
                Data = metadata.Data,
            });

            // Inserts one row per new message, then appends the parsed items to the passed module
            // or, when none is given, the module found by id in the object model.
            connection.ExecuteNonQueries(@"
                    insert into Metadata
                    (Id, ModuleId, Token, Data)
                    values (@Id, @ModuleId, @Token, @Data)", metadataRows);

            (module ?? database.Objects.Modules[moduleId])
                .Metadata.AddRange(newMetadata.Select(m => m.MetadataItem));
        };
    }

    /// <summary>
    /// A record struct gives value equality on both fields, which the dictionary key relies on.
    /// </summary>
    private record struct ModuleToken(long ModuleId, int Token);
}
