using WelvoTec.Shared;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using OxyPlot.Series;
using System.Collections.Concurrent;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents a timeline visualization drawing lines.
/// 
/// The visualization data will be displayed in a <see cref="LineSeries"/> created for each associated timeline plot.
/// </summary>
/// <param name="key">The unique key of the visualization.</param>
/// <param name="name">The display name of the visualization.</param>
/// <param name="settings">The settings for the visualization.</param>
/// <param name="dataSource">The data source for the visualization.</param>
internal class LineVisualization : TimelineVisualization {

	private IDisposable? dataSubscription;
	private readonly Dictionary<ITimelinePlot, LineSeries> series = [];

	public LineVisualization(string key, string name, ITimelineVisualizationSettings settings, ITimelineDataSource<ILineData> dataSource)
		: base(key, name, settings) {
		DataSource = dataSource ?? throw new ArgumentNullException(nameof(dataSource));
	}

	public ITimelineDataSource<ILineData> DataSource { get; }

	/// <summary>
	/// Creates one series per plot of the attached context, then subscribes to data. Calling it
	/// twice without a stop throws.
	/// </summary>
	protected override void StartRendering() {
		base.StartRendering();
		if (dataSubscription != null) {
			throw new InvalidOperationException("Rendering already started.");
		}

		// Needs the context's plots, so the item must be attached first.
		if (Context == null) {
			throw new InvalidOperationException("Visualization not attached to timeline.");
		}

		foreach (ITimelinePlot plot in Context.Plots) {
			LineSeries lineSeries = new() {
				XAxisKey = TimelineAxisKeys.SessionTime,
#pragma warning disable CA1416 // Validate platform compatibility
				// OxyPlot is single-threaded, so we can safely disable this warning.
				Decimator = OxyPlot.Decimator.Decimate,
#pragma warning restore CA1416 // Validate platform compatibility
				Tag = this,
			};

			// Raised before the series is added to a plot, so handlers can set the title and style
			// that ordering and display use.
			OnSeriesCreated(new TimelineSeriesEventArgs<LineSeries>(plot, lineSeries));

			series.Add(plot, lineSeries);
			// Insert keeping order by 1. visualization index / 2. series title (independent of visualization!)
			plot.PlotModel.Series.InsertOrdered(lineSeries);

			plot.Invalidate();
		}

		// Subscribed last so that OnNewData finds every series already registered.
		dataSubscription = DataSource.Data.Subscribe(OnNewData);
	}

	protected override void StopRendering() {
		// The subscription is disposed first so no data arrives while the series are being
		// removed.
		dataSubscription?.Dispose();
		dataSubscription = null;

		foreach ((ITimelinePlot plot, LineSeries lineSeries) in series) {
			plot.PlotModel.Series.Remove(lineSeries);
			plot.Invalidate();
		}

		series.Clear();
		base.StopRendering();
	}

	/// <summary>
	/// Each update replaces all points in every series; it does not append to them.
	/// </summary>
	private void OnNewData(ILineData data) {
		ArgumentNullException.ThrowIfNull(data);

		foreach ((ITimelinePlot plot, LineSeries lineSeries) in series) {
			lineSeries.Points.Clear();
			lineSeries.Points.AddRange(data.Points);

			// When RenderImmediately is false, the points change without a redraw until some other
			// code invalidates the plot.
			if (data.RenderImmediately) {
				plot.Invalidate();
			}
		}
	}

	public event EventHandler<TimelineSeriesEventArgs<LineSeries>>? SeriesCreated;

	protected virtual void OnSeriesCreated(TimelineSeriesEventArgs<LineSeries> e) {
		SeriesCreated?.Invoke(this, e);
	}
}
