/*
 * Reads every method row joined with its definition's metadata and turns each into an unattached
 * ProfiledMethod holding the IDs and token that ProfiledMethod.Attach later resolves through the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelvoTec.Foundation.Data.Metadata;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Objects;

internal class ProfiledMethodTable : ProfilerObjectTable<ProfiledMethod>
{
    public ProfiledMethodTable(IProfilerObjectCache cache)
        : base(cache)
    {
    }

    protected override IEnumerable<ProfiledMethod> CreateObjects(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // The inner join drops any method whose MethodDefinitionMetadataId matches no Metadata
        // row, so no object is made for it.
        IEnumerable<MethodResult> results = connection.ExecuteQuery<MethodResult>(
            """
            select m.Id, m.DeclaringTypeId, d.ModuleId, d.Token
            from
                Methods m
                inner join Metadata d on d.Id = m.MethodDefinitionMetadataId
            """);

        // ModuleId comes from the metadata row, so the method's module is the one that holds its
        // definition.
        return results.Select(r => new ProfiledMethod(r.Id, r.DeclaringTypeId, r.ModuleId, r.Token));
    }

    private class MethodResult
    {
        public long Id { get; set; }
        public long DeclaringTypeId { get; set; }
        public long ModuleId { get; set; }
        public int Token { get; set; }
    }
}
