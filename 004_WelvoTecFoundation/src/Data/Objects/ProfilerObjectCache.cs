/*
 * Owns the module, type, method and type instance tables, and shares one SyncRoot that every table
 * locks on. Refresh reloads all four tables before attaching any of them. This is needed because
 * attaching resolves ids across tables; for example, a type instance looks up modules and other
 * type instances.
 */
using System;

namespace WelvoTec.Foundation.Data.Objects;

public class ProfilerObjectCache : IProfilerObjectCache
{
    public ProfilerObjectTable<ProfiledModule> Modules { get; }
    public ProfilerObjectTable<ProfiledType> Types { get; }
    public ProfilerObjectTable<ProfiledMethod> Methods { get; }
    public ProfilerObjectTable<ProfiledTypeInstance> TypeInstances { get; }
    
    public object SyncRoot { get; } = new();

    public ProfilerObjectCache()
    {
        Modules = new ProfiledModuleTable(this);
        Types = new ProfiledTypeTable(this);
        Methods = new ProfiledMethodTable(this);
        TypeInstances = new ProfiledTypeInstanceTable(this);
    }

    public void Refresh(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection, nameof(connection));

        // Holding SyncRoot for the whole refresh keeps readers from seeing some tables reloaded
        // but not yet attached. The tables' own locks re-enter it on the same thread.
        lock (this.SyncRoot)
        {
            this.Modules.Load(connection);
            this.Types.Load(connection);
            this.Methods.Load(connection);
            this.TypeInstances.Load(connection);

            this.Modules.Attach();
            this.Types.Attach();
            this.Methods.Attach();
            this.TypeInstances.Attach();
        }
    }
}
