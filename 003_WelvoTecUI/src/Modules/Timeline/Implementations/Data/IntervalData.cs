using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides timeline data based on fixed time intervals.
/// </summary>
internal class IntervalData : TimelineData, IIntervalData
{
	/// <summary>
	///   Initializes a new instance of the <see cref="IntervalData" /> class.
	/// </summary>
	/// <param name="intervalValues">The values aggregated within each time interval, ordered chronologically.</param>
	/// <param name="intervalLength">The length of each interval.</param>
	/// <param name="renderImmediately">Indicates whether data should be rendered immediately.</param>
	public IntervalData(IList<double> intervalValues, TimeSpan intervalLength, bool renderImmediately)
		: base(renderImmediately)
	{
		// The list is wrapped, not copied, so later changes to the caller's list show through this
		// view.
		ArgumentNullException.ThrowIfNull(intervalValues);

		// Read-only wrapper so that consumers of IIntervalData cannot modify the values.
		IntervalValues = new ReadOnlyCollection<double>(intervalValues);
		IntervalLength = intervalLength;
	}

	/// <summary>
	///   Gets the values aggregated within each time interval, ordered chronologically.
	/// </summary>
	public IReadOnlyList<double> IntervalValues { get; }

	/// <summary>
	///   Gets the length of each interval.
	/// </summary>
	public TimeSpan IntervalLength { get; }
}
