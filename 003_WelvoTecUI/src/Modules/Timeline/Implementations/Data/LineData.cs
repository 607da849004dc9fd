using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using OxyPlot;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides timeline data for the line visualization.
/// </summary>
internal class LineData : TimelineData, ILineData
{
	/// <summary>
	///   Initializes a new instance of the <see cref="LineData" /> class.
	/// </summary>
	/// <param name="points">The points of the data.</param>
	/// <param name="renderImmediately">Indicates whether data should be rendered immediately.</param>
	public LineData(IList<DataPoint> points, bool renderImmediately)
		: base(renderImmediately)
	{
		// The points are wrapped, not copied, so the caller must not change the list after handing
		// it over.
		ArgumentNullException.ThrowIfNull(points);

		Points = new ReadOnlyCollection<DataPoint>(points);
	}

	/// <summary>
	///   Gets the points of the data.
	/// </summary>
	public IReadOnlyList<DataPoint> Points { get; }
}
