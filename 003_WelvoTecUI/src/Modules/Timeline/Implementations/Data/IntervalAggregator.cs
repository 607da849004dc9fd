using System;
using System.Collections.Generic;
using System.Threading;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Aggregates <see cref="IntervalActivity" /> instances by time intervals, distributing an activity's amount across
///   overlapping intervals.
/// </summary>
internal class IntervalAggregator
{
	/// <summary>
	///   Initializes a new instance of the <see cref="IntervalAggregator" /> class.
	/// </summary>
	/// <param name="intervalValues">The collection where aggregated values will be accumulated.</param>
	/// <param name="intervalLength">The fixed length of each time interval for aggregation.</param>
	/// <exception cref="ArgumentNullException"><paramref name="intervalValues" /> is <see langword="null" />.</exception>
	/// <exception cref="ArgumentOutOfRangeException"><paramref name="intervalLength" /> is less than or equal to zero.</exception>
	public IntervalAggregator(List<double> intervalValues, PreciseTimeSpan intervalLength)
	{
		// A zero length would make the tick division in GetIntervalIndex divide by zero.
		if (intervalLength <= PreciseTimeSpan.Zero)
			throw new ArgumentOutOfRangeException(nameof(intervalLength), intervalLength, "intervalLength must be greater than zero.");

		IntervalValues = intervalValues ?? throw new ArgumentNullException(nameof(intervalValues));
		IntervalLength = intervalLength;
	}

	/// <summary>
	///   Gets the collection where aggregated values will be accumulated.
	/// </summary>
	public List<double> IntervalValues { get; }

	/// <summary>
	///   Gets the fixed length of each time interval for aggregation.
	/// </summary>
	public PreciseTimeSpan IntervalLength { get; }

	/// <summary>
	///   Adds an activity to the aggregation, distributing its amount across appropriate intervals.
	/// </summary>
	/// <param name="beginTime">The begin time of the activity.</param>
	/// <param name="endTime">The end time of the activity.</param>
	/// <param name="amount">The amount of activity that occurred during the interval.</param>
	/// <exception cref="ArgumentException"><paramref name="beginTime" /> is greater than or equal to <paramref name="endTime" />.</exception>
	public void Add(PreciseTimeSpan beginTime, PreciseTimeSpan endTime, double amount)
	{
		// Zero-length or reversed activities are rejected, which also keeps totalDuration in
		// CalculateAttributableAmount above zero.
		if (beginTime >= endTime)
			throw new ArgumentException("Begin time must be smaller than end time.");

		int beginIntervalIndex = GetIntervalIndex(beginTime);
		int endIntervalIndex = GetIntervalIndex(endTime);

		// The list only grows and is zero-filled, so values from earlier calls stay in place and
		// keep accumulating.
		EnsureIntervalCount(endIntervalIndex + 1);

		// The end index is inclusive. When endTime falls exactly on a boundary, that last interval
		// gets a zero overlap and adds 0.
		for (int i = beginIntervalIndex; i <= endIntervalIndex; i++)
			IntervalValues[i] += CalculateAttributableAmount(i, beginTime, endTime, amount);
	}

	/// <summary>
	///   Calculates the portion of an activity's amount that should be attributed to a specific interval.
	/// </summary>
	/// <param name="intervalIndex">The index of the interval.</param>
	/// <param name="beginTime">The begin time of the activity.</param>
	/// <param name="endTime">The end time of the activity.</param>
	/// <param name="amount">The amount of activity that occurred during the interval.</param>
	/// <returns>The portion of the amount attributable to the specified interval, normalized per second.</returns>
	private double CalculateAttributableAmount(int intervalIndex, PreciseTimeSpan beginTime, PreciseTimeSpan endTime, double amount)
	{
		PreciseTimeSpan intervalBeginTime = GetIntervalBeginTime(intervalIndex);
		PreciseTimeSpan intervalEndTime = intervalBeginTime + IntervalLength;

		// Example with 1 s intervals: an activity from 0.5 s to 2.5 s with amount 4 overlaps
		// interval 1 for 1 s of its 2 s. That interval gets 4 * 0.5 / 1 = 2 per second.
		long overlapBeginTicks = Math.Max(beginTime.Ticks, intervalBeginTime.Ticks);
		long overlapEndTicks = Math.Min(endTime.Ticks, intervalEndTime.Ticks);

		if (overlapEndTicks <= overlapBeginTicks)
			return 0.0;

		double overlapTicks = overlapEndTicks - overlapBeginTicks;
		PreciseTimeSpan totalDuration = endTime - beginTime;
		double portion = overlapTicks / totalDuration.Ticks;

		// Dividing by the interval length in seconds turns the share into a rate, so chart values
		// do not depend on the chosen interval length.
		return amount * portion / IntervalLength.TotalSeconds;
	}

	/// <summary>
	///   Gets the begin time of an interval.
	/// </summary>
	/// <param name="intervalIndex">The index of the interval.</param>
	/// <returns>The begin time of the specified interval.</returns>
	private PreciseTimeSpan GetIntervalBeginTime(int intervalIndex)
	{
		// checked makes a huge index throw instead of wrapping into a negative time.
		return PreciseTimeSpan.FromTicks(checked(IntervalLength.Ticks * intervalIndex));
	}

	/// <summary>
	///   Gets the index of the interval that contains the specified time.
	/// </summary>
	/// <param name="time">The time for which to find the interval index.</param>
	/// <returns>The index of the interval containing the specified time.</returns>
	private int GetIntervalIndex(PreciseTimeSpan time)
	{
		// Integer division floors non-negative times into their interval. checked throws
		// OverflowException when the index does not fit in an int.
		return checked((int)(time.Ticks / IntervalLength.Ticks));
	}

	/// <summary>
	///   Ensures that the interval values collection contains at least the specified number of intervals.
	/// </summary>
	/// <param name="minimumCount">The minimum number of intervals required.</param>
	private void EnsureIntervalCount(int minimumCount)
	{
		while (IntervalValues.Count < minimumCount)
			IntervalValues.Add(0.0);
	}

	/// <summary>
	///   Aggregates multiple <see cref="IntervalActivity" /> instances in a single batch processing.
	/// </summary>
	/// <param name="activities">The collection of interval activities.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>The maximum processed snapshot ID, or <see langword="null" /> if no activities were processed.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="activities" /> is <see langword="null" />.</exception>
	public long? Add(IEnumerable<IntervalActivity> activities, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(activities);

		long? maxProcessedSnapshotId = null;

		foreach (IntervalActivity activity in activities)
		{
			// Checked before each item. Amounts already added stay in IntervalValues when
			// cancellation throws.
			cancellationToken.ThrowIfCancellationRequested();

			Add(activity.BeginTime, activity.EndTime, activity.Amount);

			// Input order is not relied on; the largest ID is tracked. It stays null for an empty
			// sequence.
			if (maxProcessedSnapshotId == null || maxProcessedSnapshotId < activity.SnapshotId)
				maxProcessedSnapshotId = activity.SnapshotId;
		}

		return maxProcessedSnapshotId;
	}
}
