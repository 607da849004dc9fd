/*
 * Carries a newly created OxyPlot series together with the timeline plot it was created for. Both
 * must be non-null.
 */
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

internal class TimelineSeriesEventArgs<TSeries>(ITimelinePlot plot, TSeries series) : EventArgs where TSeries : Series {
	public ITimelinePlot Plot { get; } = plot ?? throw new ArgumentNullException(nameof(plot));
	public TSeries Series { get; } = series ?? throw new ArgumentNullException(nameof(series));
}
