using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using OxyPlot;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides timeline data for the <see cref="LineData" />.
/// </summary>
internal class LineDataSource : TimelineDataSource<ILineData>
{
	/// <summary>
	///   Initializes a new instance of the <see cref="LineDataSource" /> class.
	/// </summary>
	/// <param name="source">The source data.</param>
	public LineDataSource(ITimelineDataSource<IIntervalData> source)
	{
		ArgumentNullException.ThrowIfNull(source);

		Data = source.Data.Select(CreateLineData);
	}

	/// <summary>
	///   Gets a source of the most recent data.
	/// </summary>
	public override IObservable<ILineData> Data { get; }

	/// <summary>
	///   Creates a <see cref="LineData" /> from an <see cref="IIntervalData" />.
	/// </summary>
	/// <param name="data">The interval data.</param>
	/// <returns>A line data.</returns>
	private static ILineData CreateLineData(IIntervalData data)
	{
		// The render flag passes through unchanged, so the line chart follows the interval data's
		// immediacy.
		IList<DataPoint> points = CreatePoints(data);

		return new LineData(points, data.RenderImmediately);
	}

	/// <summary>
	///   Creates data points from an <see cref="IIntervalData" />.
	/// </summary>
	/// <param name="data">The interval data.</param>
	/// <returns>A collection of data points.</returns>
	private static IList<DataPoint> CreatePoints(IIntervalData data)
	{
		// An empty input yields no points at all, not just the two zero anchors.
		if (data.IntervalValues.Count == 0)
			return [];

		// Capacity is one leading anchor, one point per value and one trailing zero.
		List<DataPoint> points = new(data.IntervalValues.Count + 2) { new DataPoint(0.0, 0.0) };
		double intervalLength = data.IntervalLength.TotalSeconds;
		double halfIntervalLength = intervalLength * 0.5;

		int i = 0;

		void AddPoint(double y)
		{
			// Each value sits at its interval's midpoint. With 2 s intervals, the values land at
			// 1, 3, 5 … and the trailing zero one step after the last.
			points.Add(new DataPoint(halfIntervalLength + i * intervalLength, y));

			i++;
		}

		foreach (double value in data.IntervalValues)
			AddPoint(value);

		// Closing zero so the line drops back to the axis after the last interval.
		AddPoint(0.0);

		return points;
	}
}
