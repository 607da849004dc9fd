/*
 * Reads each module with its assembly definition token and loads that module's metadata before
 * yielding it, so ProfiledModule.Attach can resolve tokens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Objects;

internal class ProfiledModuleTable : ProfilerObjectTable<ProfiledModule>
{
    public ProfiledModuleTable(IProfilerObjectCache cache)
        : base(cache)
    {
    }

    protected override IEnumerable<ProfiledModule> CreateObjects(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // The left join keeps modules without assembly metadata; their Token is null and Attach
        // then leaves AssemblyDefinition null.
        IEnumerable<ModuleResult> results = connection.ExecuteQuery<ModuleResult>(
            """
            select m.Id, d.Token
            from
                Modules m
                left join Metadata d on d.Id = m.AssemblyDefinitionMetadataId
            """);

        // As an iterator, this runs only when enumerated, calling the connection once per module.
        foreach (ModuleResult r in results)
        {
            ProfiledModule module = new ProfiledModule(r.Id, r.Token);

            module.Metadata.Load(connection);

            yield return module;
        }
    }

    private class ModuleResult
    {
        public long Id { get; set; }
        public int? Token { get; set; }
    }
}
