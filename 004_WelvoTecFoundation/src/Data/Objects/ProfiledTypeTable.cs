/*
 * Loads ProfiledType objects by joining each Types row to its type definition's Metadata row. This
 * gives the module id and token that the type resolves later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelvoTec.Foundation.Data.Objects;

internal class ProfiledTypeTable : ProfilerObjectTable<ProfiledType>
{   
    public ProfiledTypeTable(IProfilerObjectCache cache) : base(cache) {}

    protected override IEnumerable<ProfiledType> CreateObjects(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection, nameof(connection));

        // Rows are mapped lazily. They are enumerated when the table's Load iterates the result.
        return connection.ExecuteQuery<TypeResult>(
                @"
                select t.Id, t.BaseTypeId, d.ModuleId, d.Token
                from
                    Types t
                    inner join Metadata d on d.Id = t.TypeDefinitionMetadataId")
            .Select(r => new ProfiledType(
                r.Id, r.BaseTypeId, r.ModuleId, r.Token));
    }

    private class TypeResult
    {
        public long Id { get; set; }
        /// <summary>
        /// Nullable so that a null BaseTypeId column passes through to ProfiledType unchanged.
        /// </summary>
        public long? BaseTypeId { get; set; }
        public long ModuleId { get; set; }
        public int Token { get; set; }
    }
}
