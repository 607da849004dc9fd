using System;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents an abstract base class for a type that reads and aggregates statistic spans from a <see cref="IProfilerDatabaseConnection"/>.
/// </summary>
public abstract class StatisticReader : ProfilingReader, IStatisticReader
{
    /// <summary>
    /// Initializes a new <see cref="StatisticReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <param name="threadFilterTableName">A table name containing the IDs of threads to filter.</param>
    /// <param name="maxSnapshotId">(Optional) The maximum snapshot ID to return statistics for or <see langword="null"/> to return all statistics.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="threadFilterTableName"/> is <see langword="null"/>.</exception>
    /// <remarks><paramref name="maxSnapshotId"/> is used to filter data collected after a labeled snapshot.</remarks>
    protected StatisticReader(IProfilerDatabaseConnection connection, string threadFilterTableName, long? maxSnapshotId)
        : base(connection)
    {
        // Only null is rejected; an empty name fails when the SQL runs.
        ThreadFilterTableName = threadFilterTableName ?? throw new ArgumentNullException(nameof(threadFilterTableName));
        // A null limit is passed to the SQL as null.
        MaxSnapshotId = maxSnapshotId;
    }

    /// <summary>
    /// Gets a table name containing the IDs of threads to filter.
    /// </summary>
    /// <value>A <see cref="string"/> value from the constructor.</value>
    public string ThreadFilterTableName { get; }

    /// <summary>
    /// Gets the maximum snapshot ID to return statistics for.
    /// </summary>
    /// <value>A <see cref="long"/> value from the constructor or <see langword="null"/> to return all statistics.</value>
    public long? MaxSnapshotId { get; }
}
