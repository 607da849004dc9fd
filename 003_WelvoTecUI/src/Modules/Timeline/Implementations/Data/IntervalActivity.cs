using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Represents an interval activity.
/// </summary>
internal class IntervalActivity
{
	/// <summary>
	///   Gets or sets the snapshot ID.
	/// </summary>
	public long SnapshotId { get; set; }

	/// <summary>
	///   Gets or sets the begin time of the interval activity.
	/// </summary>
	public PreciseTimeSpan BeginTime { get; set; }

	/// <summary>
	///   Gets or sets the end time of the interval activity.
	/// </summary>
	public PreciseTimeSpan EndTime { get; set; }

	/// <summary>
	///   Gets or sets the amount of activity that occurred during the interval.
	/// </summary>
	public double Amount { get; set; }
}
