/*
 * Builds one line visualization from its settings and data source. It hooks the item's
 * series-created event so that every new series is titled with the legend name before the optional
 * caller callback runs.
 */
using System.Diagnostics.CodeAnalysis;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

internal class LineItemBuilder
{
	public required string Key { get; set; }
	public required string Name { get; set; }
	public required string LegendName { get; set; }
	public string? Description { get; set; }
	public required ITimelineVisualizationSettings Settings { get; set; }
	public required ITimelineDataSource<ILineData> DataSource { get; set; }
	public Action<LineVisualization, TimelineSeriesEventArgs<LineSeries>>? OnSeriesCreated { get; set; }

	public ITimelineItem CreateItem()
	{
		var item = new LineVisualization(Key, Name, Settings, DataSource)
		{
			Description = Description
		};

		// These values are copied into locals, so the handler keeps the values from creation time;
		// changing the builder's properties afterwards does not affect items that were already
		// built.
		var legendName = LegendName;
		var onSeriesCreated = OnSeriesCreated;

		item.SeriesCreated += (_, args) =>
		{
			args.Series.Title = legendName;
			onSeriesCreated?.Invoke(item, args);
		};

		return item;
	}
}
