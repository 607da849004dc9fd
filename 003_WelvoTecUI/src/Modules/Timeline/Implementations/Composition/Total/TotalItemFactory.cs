/*
 * Builds the total timeline tree: a group with profiled and unprofiled sub-groups, each holding an
 * elapsed-time item and an exception throw-count item. The only awaited step reads from the
 * database whether blocking time is available; that flag and the shared selected time type stream
 * go to both time items. A profiled flag is passed to each data source call and each series
 * initializer, so the two sub-groups differ only in the data they read and how their lines look.
 * Nothing is cached: each call queries the database and builds a fresh tree.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using WelvoTec.UI.Modules.Session.Interfaces;
using OxyPlot;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;

internal class TotalItemFactory : ITotalItemFactory
{
    private readonly ITimelineSettingsProvider settingsProvider;
    /// <summary>
    /// Stream of the selected time type, passed unchanged to both elapsed-time builders.
    /// </summary>
    private readonly IObservable<ProfilerTimeType> selectedTimeType;
    private readonly ISnapshotTimelineDataSourceFactory snapshotDataSourceFactory;

    /// <summary>
    /// All three dependencies are required; a null one throws at construction rather than during
    /// item creation.
    /// </summary>
    public TotalItemFactory(ITimelineSettingsProvider settingsProvider, IObservable<ProfilerTimeType> selectedTimeType, ISnapshotTimelineDataSourceFactory snapshotDataSourceFactory)
    {
        this.settingsProvider = settingsProvider ?? throw new ArgumentNullException(nameof(settingsProvider));
        this.selectedTimeType = selectedTimeType ?? throw new ArgumentNullException(nameof(selectedTimeType));
        this.snapshotDataSourceFactory = snapshotDataSourceFactory ?? throw new ArgumentNullException(nameof(snapshotDataSourceFactory));
    }

    /// <summary>
    /// The cancellation token reaches only the blocking-time query; the rest of the method runs
    /// synchronously.
    /// </summary>
    public async Task<ITimelineItem> CreateItemAsync(ISessionDatabase database, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(database);

        // Read once per call, before building, because both TimeItemBuilders take the flag as a
        // fixed value.
        var isBlockingTimeAvailable = await database.InvokeAsync(context => context.Connection.Headers.BlockingTimeAvailable, cancellationToken);
        
        // Elapsed-time items get a function from time type to data source, which captures the
        // database, while exception items get their data source and visualization settings
        // immediately. Settings missing for "Total.Profiled.ExceptionThrowCount" or
        // "Total.Unprofiled.ExceptionThrowCount" therefore throw inside this initializer. All keys
        // come from the static TimelineItemKeys.Total.
        var item = new TotalItemBuilder
        {
            Keys = TimelineItemKeys.Total,
            Name = ItemNames.Total,
            Description = Strings.TotalTimelineItemDescription,
            SettingsProvider = settingsProvider,
            ProfiledItem = new TotalSubItemBuilder
            {
                Keys = TimelineItemKeys.Total.Profiled,
                Name = ItemNames.Profiled,
                Description = Strings.TotalProfiledTimelineItemDescription,
                SettingsProvider = settingsProvider,
                ElapsedTimeItem = new TimeItemBuilder
                {
                    Keys = TimelineItemKeys.Total.Profiled.ElapsedTime,
                    Name = ItemNames.ElapsedTime,
                    LegendName = TimelineCompositionHelper.FormatLegendName(ItemNames.Total, ItemNames.Profiled, ItemNames.ElapsedTime),
                    Description = Strings.TotalElapsedTimeTimelineItemDescription,
                    SettingsProvider = settingsProvider,
                    DataSourceFactory = timeType => snapshotDataSourceFactory.CreateElapsedTimeDataSource(database, timeType, profiled: true),
                    OnSeriesCreated = (visualization, args) => InitializeElapsedTimeSeries(visualization, args, profiled: true),
                    SelectedTimeType = selectedTimeType,
                    IsBlockingTimeAvailable = isBlockingTimeAvailable
                },
                ExceptionThrowCountItem = new LineItemBuilder
                {
                    Key = TimelineItemKeys.Total.Profiled.ExceptionThrowCount,
                    Name = ItemNames.ExceptionThrowCount,
                    LegendName = TimelineCompositionHelper.FormatLegendName(ItemNames.Total, ItemNames.Profiled, ItemNames.ExceptionThrowCount),
                    Description = Strings.ExceptionThrowCountTimelineItemDescription,
                    Settings = settingsProvider.GetVisualizationSettings(TimelineItemKeys.Total.Profiled.ExceptionThrowCount),
                    DataSource = snapshotDataSourceFactory.CreateExceptionThrowCountDataSource(database, profiled: true),
                    OnSeriesCreated = (visualization, args) => InitializeExceptionThrowCountSeries(visualization, args, profiled: true)
                },
            },
            UnprofiledItem = new TotalSubItemBuilder
            {
                Keys = TimelineItemKeys.Total.Unprofiled,
                Name = ItemNames.Unprofiled,
                Description = Strings.TotalUnprofiledTimelineItemDescription,
                SettingsProvider = settingsProvider,
                ElapsedTimeItem = new TimeItemBuilder
                {
                    Keys = TimelineItemKeys.Total.Unprofiled.ElapsedTime,
                    Name = ItemNames.ElapsedTime,
                    LegendName = TimelineCompositionHelper.FormatLegendName(ItemNames.Total, ItemNames.Unprofiled, ItemNames.ElapsedTime),
                    Description = Strings.TotalElapsedTimeTimelineItemDescription,
                    SettingsProvider = settingsProvider,
                    DataSourceFactory = timeType => snapshotDataSourceFactory.CreateElapsedTimeDataSource(database, timeType, profiled: false),
                    OnSeriesCreated = (visualization, args) => InitializeElapsedTimeSeries(visualization, args, profiled: false),
                    SelectedTimeType = selectedTimeType,
                    IsBlockingTimeAvailable = isBlockingTimeAvailable
                },
                ExceptionThrowCountItem = new LineItemBuilder
                {
                    Key = TimelineItemKeys.Total.Unprofiled.ExceptionThrowCount,
                    Name = ItemNames.ExceptionThrowCount,
                    LegendName = TimelineCompositionHelper.FormatLegendName(ItemNames.Total, ItemNames.Unprofiled, ItemNames.ExceptionThrowCount),
                    Description = Strings.ExceptionThrowCountTimelineItemDescription,
                    Settings = settingsProvider.GetVisualizationSettings(TimelineItemKeys.Total.Unprofiled.ExceptionThrowCount),
                    DataSource = snapshotDataSourceFactory.CreateExceptionThrowCountDataSource(database, profiled: false),
                    OnSeriesCreated = (visualization, args) => InitializeExceptionThrowCountSeries(visualization, args, profiled: false)
                },
            },
        };

        // Group settings for "Total", "Total.Profiled" and "Total.Unprofiled" are resolved here,
        // after the line items' settings.
        return item.CreateItem();
    }

    #region ItemNames

    /// <summary>
    /// ExceptionThrowCount shows the Exceptions string, while its key keeps the name
    /// ExceptionThrowCount.
    /// </summary>
    private static class ItemNames
    {
        public static string Total => Strings.TotalTimelineItemName;

        public static string Profiled => Strings.Profiled;

        public static string Unprofiled => Strings.Unprofiled;
        
        public static string ElapsedTime => Strings.ElapsedTime;

        public static string ExceptionThrowCount => Strings.Exceptions;
    }

    #endregion

    /// <summary>
    /// Profiled series are solid with 500 shades and unprofiled series are dashed with 200 shades
    /// of the same hue, so the pair stays visually linked. A time type outside Total, Cpu and
    /// Blocking throws NotImplementedException when the series is created.
    /// </summary>
    private void InitializeElapsedTimeSeries(TimeTypeVisualization visualization, TimelineSeriesEventArgs<LineSeries> args, bool profiled)
    {
        // The style is applied when the series is created, so visualization.TimeType at that
        // moment decides the color.
        var series = args.Series;

        string color;

        if (profiled)
        {
            series.LineStyle = LineStyle.Solid;
            // For example, a profiled series with time type Cpu takes the Blue 500 entry, and the
            // unprofiled Cpu series takes Blue 200.
            color = visualization.TimeType switch
            {
                ProfilerTimeType.Total => "#9C27B0",     // Purple 500
                ProfilerTimeType.Cpu => "#2196F3",          // Blue 500
                ProfilerTimeType.Blocking => "#FF9800",     // Orange 500
                _ => throw new NotImplementedException(),
            };
        }
        else
        {
            series.LineStyle = LineStyle.Dash;
            color = visualization.TimeType switch
            {
                ProfilerTimeType.Total => "#CE93D8",     // Purple 200
                ProfilerTimeType.Cpu => "#90CAF9",          // Blue 200
                ProfilerTimeType.Blocking => "#FFCC80",     // Orange 200
                _ => throw new NotImplementedException(),
            };
        }

        series.Color = OxyColor.Parse(color);
        // Both branches use thickness 2, twice the width of the exception group's throw-count
        // line.
        series.StrokeThickness = 2d;
    }

    /// <summary>
    /// Gives the throw-count series the same solid-versus-dashed pairing as the elapsed-time
    /// series, in red shades.
    /// </summary>
    private void InitializeExceptionThrowCountSeries(LineVisualization visualization, TimelineSeriesEventArgs<LineSeries> args, bool profiled)
    {
        var series = args.Series;

        string color;

        if (profiled)
        {
            series.LineStyle = LineStyle.Solid;
            color = "#F44336";      // Red 500
        }
        else
        {
            series.LineStyle = LineStyle.Dash;
            color = "#EF9A9A";      // Red 200
        }

        series.Color = OxyColor.Parse(color);
        series.StrokeThickness = 2d;
        // The same key ExceptionItemHelper sets. If it is left unset, OxyPlot uses the default
        // y-axis.
        series.YAxisKey = TimelineAxisKeys.ExceptionThrowCount;
    }
}
