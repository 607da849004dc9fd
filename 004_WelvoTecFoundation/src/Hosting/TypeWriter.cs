/*
 * Gives each type definition one sequential id, keyed by the metadata id that MetadataWriter
 * returns for its module and definition token. It queues the Types row and the in-memory
 * ProfiledType on the shared AsyncDataWriter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.Foundation.Hosting;

internal class TypeWriter
{
    private readonly AsyncDataWriter dataWriter;
    private readonly IProfilerDatabase database;
    private readonly MetadataWriter metadataWriter;
    private readonly Dictionary<long, long> typeIdsByMetadataId = [];
    private long nextTypeId = 1;

    public TypeWriter(AsyncDataWriter dataWriter, IProfilerDatabase database, MetadataWriter metadataWriter)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
        this.database = database ?? throw new ArgumentNullException(nameof(database));
        this.metadataWriter = metadataWriter ?? throw new ArgumentNullException(nameof(metadataWriter));
    }

    public async System.Threading.Tasks.Task<long> AddTypeAsync(AddTypeRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        var baseTypeId = request.BaseTypeId;
        var moduleId = request.ModuleId;
        var typeDefinitionToken = request.TypeDefinitionToken;
        var typeDefinitionMetadataId = this.metadataWriter.GetMetadataId(moduleId, typeDefinitionToken);

        // Deduplication uses only the metadata id. A later request for the same module and token
        // returns the first id, whatever base type id it carries.
        if (this.typeIdsByMetadataId.TryGetValue(typeDefinitionMetadataId, out var typeId))
        {
            return typeId;
        }
        else
        {
            // The id is recorded before the write is queued, so a repeat request gets it back even
            // if the row is not yet written.
            typeId = this.nextTypeId++;
            this.typeIdsByMetadataId.Add(typeDefinitionMetadataId, typeId);
        }

        await this.dataWriter.EnqueueAsync(connection =>
        {
            connection.ExecuteNonQuery(
                """
                insert into Types
                (Id, BaseTypeId, TypeDefinitionMetadataId)
                values (@Id, @BaseTypeId, @TypeDefinitionMetadataId)
                """, new { Id = typeId, BaseTypeId = baseTypeId, TypeDefinitionMetadataId = typeDefinitionMetadataId });

            // The in-memory type is added inside the same queued action, after its row insert.
            var profiledType = new ProfiledType(typeId, baseTypeId, moduleId, typeDefinitionToken);
            this.database.Objects.Types.Add(profiledType);
        }).ConfigureAwait(continueOnCapturedContext: false);

        return typeId;
    }
}
