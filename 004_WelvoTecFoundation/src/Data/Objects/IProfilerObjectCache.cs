/*
 * Shared in-memory tables of profiled modules, types, methods and type instances, plus a SyncRoot
 * object to lock on across threads.
 */
namespace WelvoTec.Foundation.Data.Objects;

public interface IProfilerObjectCache
{
    object SyncRoot { get; }

    ProfilerObjectTable<ProfiledModule> Modules { get; }

    ProfilerObjectTable<ProfiledType> Types { get; }

    ProfilerObjectTable<ProfiledMethod> Methods { get; }

    ProfilerObjectTable<ProfiledTypeInstance> TypeInstances { get; }
}
