/*
 * Assembles a timeline group of elapsed-time series: an empty auto-select item first, then one
 * visualization per profiler time type. Cpu and Blocking are added only when blocking time is
 * available, and Total is always added. Each visualization takes its key from Keys, its settings
 * from the provider and its own data source from the factory. A property-changed handler copies
 * the auto-select item's checked state into each visualization's AutoSelect flag, and every series
 * gets a titled legend entry on the elapsed-time axis.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

internal class TimeItemBuilder
{
	public required TimeItemKeys Keys { get; set; }
	public required string Name { get; set; }
	public required string LegendName { get; set; }
	public string? Description { get; set; }
	public required ITimelineSettingsProvider SettingsProvider { get; set; }
	public required Func<ProfilerTimeType, ITimelineDataSource<ILineData>> DataSourceFactory { get; set; }
	public Action<TimeTypeVisualization, TimelineSeriesEventArgs<LineSeries>>? OnSeriesCreated { get; set; }
	public required IObservable<ProfilerTimeType> SelectedTimeType { get; set; }
	public bool IsBlockingTimeAvailable { get; set; } = true;

	public ITimelineItem CreateItem()
	{
		var group = new TimelineGroup(Keys.Group, Name, SettingsProvider.GetGroupSettings(Keys.Group))
		{
			Description = Description
		};

		var autoSelectItem = new EmptyVisualization(Keys.AutoSelect, Strings.AutoSelectTimeTypeItemName, SettingsProvider.GetVisualizationSettings(Keys.AutoSelect))
		{
			Description = Strings.AutoSelectTimeTypeItemDescription
		};

		group.Items.Add(autoSelectItem);

		// When this is false, the group holds only the auto-select item and the Total item.
		if (IsBlockingTimeAvailable)
		{
			AddTimeTypeItem(group.Items, ProfilerTimeType.Cpu, Strings.CpuTime, Strings.CpuTimeShort, Strings.CpuTimeDescription, autoSelectItem);
			AddTimeTypeItem(group.Items, ProfilerTimeType.Blocking, Strings.BlockingTime, Strings.BlockingTimeShort, Strings.BlockingTimeDescription, autoSelectItem);
		}

		AddTimeTypeItem(group.Items, ProfilerTimeType.Total, Strings.TotalTime, Strings.TotalTimeShort, Strings.TotalTimeDescription, autoSelectItem);

		return group;
	}

	private void AddTimeTypeItem(IList<ITimelineItem> items, ProfilerTimeType timeType, string name, string legendSuffix, string description, ITimelineItem autoSelectItem)
	{
		var key = Keys.GetTimeKey(timeType);
		// AutoSelect starts from the current checked state because the handler below reacts only
		// to later changes. A null IsChecked counts as false.
		var visualization = new TimeTypeVisualization(key, name, SettingsProvider.GetVisualizationSettings(key), DataSourceFactory(timeType), timeType, SelectedTimeType)
		{
			AutoSelect = autoSelectItem.IsChecked == true,
			Description = description,
		};

		autoSelectItem.PropertyChanged += (_, args) =>
		{
			if (args.IsPropertyChanged(nameof(autoSelectItem.IsChecked)))
			{
				visualization.AutoSelect = autoSelectItem.IsChecked == true;
			}
		};

		// Built once per item. For example, a legend name A with suffix B gives the title "A (B)".
		var seriesTitle = $"{LegendName} ({legendSuffix})";
		var onSeriesCreated = OnSeriesCreated;

		visualization.SeriesCreated += (_, args) =>
		{
			var series = args.Series;

			series.Title = seriesTitle;
			// All time-type series share the elapsed-time axis key, so they plot against one Y
			// axis.
			series.YAxisKey = TimelineAxisKeys.ElapsedTime;

			onSeriesCreated?.Invoke(visualization, args);
		};

		items.Add(visualization);
	}
}
