/*
 * Builds ProfiledTypeInstance objects from two queries. The first joins each type instance to the
 * module id and token of its type definition. The second reads all argument rows and groups them
 * by parent instance id. Objects are yielded lazily and carry ids only; they are resolved later,
 * when they are attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Entities;

namespace WelvoTec.Foundation.Data.Objects;

internal class ProfiledTypeInstanceTable : ProfilerObjectTable<ProfiledTypeInstance>
{
    public ProfiledTypeInstanceTable(IProfilerObjectCache cache) : base(cache) {}

    protected override IEnumerable<ProfiledTypeInstance> CreateObjects(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection, nameof(connection));

        var typeInstances = connection.ExecuteQuery<TypeInstanceResult>(
            @"
                    select t.Id, d.ModuleId, d.Token
                    from
                        TypeInstances t
                        inner join Metadata d on d.Id = t.TypeDefinitionMetadataId")
            .ToList();
        
        // Reading every argument row once and grouping them in memory avoids one query per
        // instance. An instance with no argument rows gets an empty group from ToLookup.
        var argumentRows = connection.ExecuteQuery<TypeInstanceArgumentRow>(
                "select ParentTypeInstanceId, Position, ArgumentTypeInstanceId from TypeInstanceArguments")
            .ToLookup(r => r.ParentTypeInstanceId);

        foreach (var typeInstance in typeInstances)
        {
            // Sorted by Position so arguments keep their declared order. The sequence is lazy, but
            // the constructor copies it right away.
            var argumentIds = argumentRows[typeInstance.Id]
                .OrderBy(a => a.Position)
                .Select(a => a.ArgumentTypeInstanceId);
            
            yield return new ProfiledTypeInstance(typeInstance.Id, typeInstance.ModuleId, typeInstance.Token, argumentIds);
        }
    }

    private class TypeInstanceResult
    {
        public long Id { get; set; }
        public long ModuleId { get; set; }
        public int Token { get; set; }
    }
}
