/*
 * A profiled instantiation of a type: a type definition from some module plus an ordered list of
 * type argument instances. The constructor keeps only ids and a token. Attach resolves them
 * through the cache into TypeDefinition and TypeArguments, so those properties throw until Attach
 * has run. Every referenced module and type instance must already be loaded into the cache when
 * that happens.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Objects;

public class ProfiledTypeInstance : ProfilerObject
{
    private readonly long typeDefinitionModuleId;
    private readonly int typeDefinitionToken;
    private readonly long[] argumentTypeInstanceIds;

    private TypeDefinition? typeDefinition;
    private ReadOnlyCollection<ProfiledTypeInstance>? typeArguments;

    public ProfiledTypeInstance(long id, long typeDefinitionModuleId,
        int typeDefinitionToken, IEnumerable<long> argumentTypeInstanceIds)
        : base(id)
    {
        ArgumentNullException.ThrowIfNull(argumentTypeInstanceIds, nameof(argumentTypeInstanceIds));
        
        this.typeDefinitionModuleId = typeDefinitionModuleId;
        this.typeDefinitionToken = typeDefinitionToken;
        // Copying to an array fixes the ids now, even if the source is a lazy query.
        this.argumentTypeInstanceIds = argumentTypeInstanceIds.ToArray();
    }

    public TypeDefinition TypeDefinition
    {
        get
        {
            ThrowIfNotAttached();
            return this.typeDefinition!; // cannot fail due to attach check
        }
    }

    public ReadOnlyCollection<ProfiledTypeInstance> TypeArguments
    {
        get
        {
            ThrowIfNotAttached();
            return this.typeArguments!; // cannot fail due to attach check
        }
    }

    public override void Attach(IProfilerObjectCache cache)
    {
        ArgumentNullException.ThrowIfNull(cache, nameof(cache));

        base.Attach(cache);
        var module = cache.Modules[this.typeDefinitionModuleId];
        // The cast throws InvalidCastException if the token refers to a different kind of metadata
        // item.
        this.typeDefinition = (TypeDefinition)module.Metadata[this.typeDefinitionToken];
        // The arguments keep the order of argumentTypeInstanceIds, and an id missing from the
        // cache makes the indexer throw. With no ids, the result is an empty collection.
        this.typeArguments = this.argumentTypeInstanceIds
            .Select(id => cache.TypeInstances[id])
            .ToReadOnlyCollection();
    }
}
