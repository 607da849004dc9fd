/*
 * A profiler database file: its name, shared object cache, connections and an internal completion
 * step.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data;

public interface IProfilerDatabase
{
    string FileName { get; }

    IProfilerObjectCache Objects { get; }

    IProfilerDatabaseConnection OpenConnection();

    internal void Complete();
}
