using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a type that can read snapshots.
/// </summary>
public class SnapshotReader : ProfilingReader, ISnapshotReader
{
    /// <summary>
    /// Initializes a new <see cref="SnapshotReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    public SnapshotReader(IProfilerDatabaseConnection connection)
        : base(connection)
    {
    }

    /// <summary>
    /// Gets the ID of the last snapshot collected from all threads.
    /// </summary>
    /// <returns>The ID of the last collected snapshot or <see langword="null"/> if there are no snapshots.</returns>
    /// <exception cref="DataException">A bad SQL statement was executed or there was a problem reading from the database.</exception>
    public long? GetMaxSnapshotId()
    {
        // max() over an empty table returns SQL null, which maps to a null result.
        return Connection.ExecuteScalar<long?>("select max(Id) from Snapshots");
    }
}
