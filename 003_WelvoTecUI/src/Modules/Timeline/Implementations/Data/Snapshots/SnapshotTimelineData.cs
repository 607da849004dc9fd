using System;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Snapshots;

/// <summary>
///   Provides snapshot-based timeline data.
/// </summary>
internal class SnapshotTimelineData : IntervalData
{
	/// <summary>
	///   Initializes a new instance of the <see cref="SnapshotTimelineData" /> class.
	/// </summary>
	/// <param name="intervalValues">The values aggregated within each time interval, ordered chronologically.</param>
	/// <param name="intervalLength">The length of each interval.</param>
	/// <param name="renderImmediately">Indicates whether data should be rendered immediately.</param>
	/// <param name="maxProcessedSnapshotId">The highest snapshot ID that has been fully processed for aggregation.</param>
	public SnapshotTimelineData(IList<double> intervalValues, TimeSpan intervalLength, bool renderImmediately, long? maxProcessedSnapshotId)
		: base(intervalValues, intervalLength, renderImmediately)
	{
		// Null when nothing has been processed yet. Later queries fetch only snapshots with a
		// larger ID.
		MaxProcessedSnapshotId = maxProcessedSnapshotId;
	}

	/// <summary>
	///   Gets the highest snapshot ID that has been fully processed for aggregation.
	/// </summary>
	public long? MaxProcessedSnapshotId { get; }
}
