/*
 * Gives each distinct type instance one sequential id, where an instance is a type definition
 * together with its generic argument instances. TypeInstanceKey supplies value equality, so the
 * in-memory dictionary returns the id of an instance already seen. For a new instance, the
 * definition's metadata id comes from MetadataWriter. A queued action then writes the instance row
 * and its argument rows, and adds a ProfiledTypeInstance to the in-memory objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.Foundation.Hosting;

internal class TypeInstanceKey : IEquatable<TypeInstanceKey>
{
    public TypeInstanceKey(long moduleId, int typeDefinitionToken, IEnumerable<long> genericArgumentTypeInstanceIds)
    {
        ArgumentNullException.ThrowIfNull(genericArgumentTypeInstanceIds);

        this.ModuleId = moduleId;
        this.TypeDefinitionToken = typeDefinitionToken;
        // The arguments are copied into an immutable array, so later changes to the caller's
        // collection cannot alter a key already stored in the dictionary.
        this.GenericArgumentTypeInstanceIds = genericArgumentTypeInstanceIds.ToImmutableArray();
    }

    public long ModuleId { get; }
    public int TypeDefinitionToken { get; }
    public ImmutableArray<long> GenericArgumentTypeInstanceIds { get; }

    public bool Equals(TypeInstanceKey other)
    {
        // Argument order matters: arguments [5, 9] and [9, 5] give different keys. A null other is
        // never equal.
        return other is not null &&
               this.ModuleId == other.ModuleId &&
               this.TypeDefinitionToken == other.TypeDefinitionToken &&
               this.GenericArgumentTypeInstanceIds.SequenceEqual(other.GenericArgumentTypeInstanceIds);
    }

    public override bool Equals(object obj)
    {
        return obj is TypeInstanceKey key && this.Equals(key);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();

        hashCode.Add(this.ModuleId);
        hashCode.Add(this.TypeDefinitionToken);

        // Each argument is hashed in order, matching the ordered comparison in Equals.
        foreach (var argument in this.GenericArgumentTypeInstanceIds)
        {
            hashCode.Add(argument);
        }

        return hashCode.ToHashCode();
    }
}

internal class TypeInstanceWriter
{
    private readonly AsyncDataWriter dataWriter;
    private readonly IProfilerDatabase database;
    private readonly MetadataWriter metadataWriter;
    private readonly Dictionary<TypeInstanceKey, long> typeInstanceIds = [];
    private long nextTypeInstanceId = 1;

    public TypeInstanceWriter(AsyncDataWriter dataWriter, IProfilerDatabase database, MetadataWriter metadataWriter)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
        this.database = database ?? throw new ArgumentNullException(nameof(database));
        this.metadataWriter = metadataWriter ?? throw new ArgumentNullException(nameof(metadataWriter));
    }

    public async System.Threading.Tasks.Task<long> AddTypeInstanceAsync(AddTypeInstanceRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        var key = new TypeInstanceKey(request.ModuleId, request.TypeDefinitionToken, request.GenericArgumentTypeInstanceIds);

        if (this.typeInstanceIds.TryGetValue(key, out var typeInstanceId))
        {
            return typeInstanceId;
        }

        // The id is reserved and stored before the await. A repeat request for the same key
        // therefore gets this id even while its rows are still queued.
        typeInstanceId = this.nextTypeInstanceId++;
        this.typeInstanceIds.Add(key, typeInstanceId);

        var typeDefinitionMetadataId = this.metadataWriter.GetMetadataId(request.ModuleId, request.TypeDefinitionToken);

        await this.dataWriter.EnqueueAsync(connection =>
        {
            connection.ExecuteNonQuery(
                """
                insert into TypeInstances (Id, TypeDefinitionMetadataId) values (@Id, @TypeDefinitionMetadataId)
                """, new { Id = typeInstanceId, TypeDefinitionMetadataId = typeDefinitionMetadataId });

            // Writes one row per generic argument with its zero-based position. For example,
            // arguments [5, 9] give (id, 0, 5) and (id, 1, 9), while a non-generic type passes an
            // empty sequence.
            connection.ExecuteNonQueries(
                """
                insert into TypeInstanceArguments
                (ParentTypeInstanceId, Position, ArgumentTypeInstanceId)
                values (@ParentTypeInstanceId, @Position, @ArgumentTypeInstanceId)
                """, key.GenericArgumentTypeInstanceIds.Select((id, i) => new { ParentTypeInstanceId = typeInstanceId, Position = i, ArgumentTypeInstanceId = id }));

            var profiledTypeInstance = new ProfiledTypeInstance(typeInstanceId, key.ModuleId, key.TypeDefinitionToken, key.GenericArgumentTypeInstanceIds);
            // The in-memory object is added inside the queued action, after its rows are written.
            this.database.Objects.TypeInstances.Add(profiledTypeInstance);
        }).ConfigureAwait(continueOnCapturedContext: false);

        return typeInstanceId;
    }
}
