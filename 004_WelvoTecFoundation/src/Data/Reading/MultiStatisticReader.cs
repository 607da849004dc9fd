using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a type that can read and aggregate statistic spans from a <see cref="IProfilerDatabaseConnection"/>.
/// </summary>
public class MultiStatisticReader : StatisticReader, IMultiStatisticReader
{
    /// <summary>
    /// Each reader is created lazily on first access and then reused, sharing this instance's
    /// connection, filter table and snapshot limit.
    /// </summary>
    private ISnapshotStatisticReader snapshotStatistics;
    private ICallTreeStatisticReader callTreeStatistics;
    private ICallTreeExceptionStatisticReader callTreeExceptionStatistics;
    private IILStatisticReader ilStatistics;

    /// <summary>
    /// Initializes a new <see cref="MultiStatisticReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <param name="threadFilterTableName">A table name containing the IDs of threads to filter.</param>
    /// <param name="maxSnapshotId">(Optional) The maximum snapshot ID to return statistics for or <see langword="null"/> to return all statistics.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="threadFilterTableName"/> is <see langword="null"/>.</exception>
    public MultiStatisticReader(IProfilerDatabaseConnection connection, string threadFilterTableName, long? maxSnapshotId)
        : base(connection, threadFilterTableName, maxSnapshotId)
    {
    }

    /// <summary>
    /// Gets a <see cref="ISnapshotStatisticReader"/> instance for reading statistics collected from snapshots.
    /// </summary>
    /// <value>A <see cref="ISnapshotStatisticReader"/> instance.</value>
    public ISnapshotStatisticReader SnapshotStatistics => snapshotStatistics ??= new SnapshotStatisticReader(Connection, ThreadFilterTableName, MaxSnapshotId);

    /// <summary>
    /// Gets a <see cref="ICallTreeStatisticReader"/> instance for reading statistics collected from call tree nodes.
    /// </summary>
    /// <value>A <see cref="ICallTreeStatisticReader"/> instance.</value>
    public ICallTreeStatisticReader CallTreeStatistics => callTreeStatistics ??= new CallTreeStatisticReader(Connection, ThreadFilterTableName, MaxSnapshotId);

    /// <summary>
    /// Gets a <see cref="ICallTreeExceptionStatisticReader"/> instance for reading statistics collected from call tree node exceptions.
    /// </summary>
    /// <value>A <see cref="ICallTreeExceptionStatisticReader"/> instance.</value>
    public ICallTreeExceptionStatisticReader CallTreeExceptionStatistics => callTreeExceptionStatistics ??= new CallTreeExceptionStatisticReader(Connection, ThreadFilterTableName, MaxSnapshotId);

    /// <summary>
    /// Gets a <see cref="IILStatisticReader"/> instance for reading statistics collected from IL.
    /// </summary>
    /// <value>A <see cref="IILStatisticReader"/> instance.</value>
    public IILStatisticReader ILStatistics => ilStatistics ??= new ILStatisticReader(Connection, ThreadFilterTableName, MaxSnapshotId);
}
