/*
 * Builds one composite timeline item for a call node from the shared dependencies held by the
 * factory. CreateItemAsync first asks the session database whether blocking time was recorded. It
 * then fills a CallItemBuilder with two time sub-items (self time and time including children) and
 * one exception-throw-count line item. Each sub-item takes its keys from the matching part of
 * CallItemKeys. The time sub-items get a factory that takes a time type instead of a ready data
 * source, plus the selected-time-type observable, and InitializeTimeSeries styles their series.
 */
using System.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using OxyPlot;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Calls;

/// <summary>
/// Item factory that supports call visualization.
/// </summary>
internal class CallItemFactory : ICallItemFactory
{
    /// <summary>
    /// Passed to the group builder and both time builders, and queried directly for the exception
    /// item's visualization settings.
    /// </summary>
    private readonly ITimelineSettingsProvider settingsProvider;
    /// <summary>
    /// Handed unchanged to both time sub-items, so self time and time with children follow the same
    /// selected time type.
    /// </summary>
    private readonly IObservable<ProfilerTimeType> selectedTimeType;
    private readonly ICallTimelineDataSourceFactory callDataSourceFactory;
    private readonly IExceptionTimelineDataSourceFactory exceptionDataSourceFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="CallItemFactory"/> class.
    /// </summary>
    /// <param name="settingsProvider">Provides the timeline settings.</param>
    /// <param name="selectedTimeType">Provides the selected time type.</param>
    /// <param name="callDataSourceFactory">Creates call data sources.</param>
    /// <param name="exceptionDataSourceFactory">Creates exception data sources.</param>
    public CallItemFactory(ITimelineSettingsProvider settingsProvider, IObservable<ProfilerTimeType> selectedTimeType, ICallTimelineDataSourceFactory callDataSourceFactory, IExceptionTimelineDataSourceFactory exceptionDataSourceFactory)
    {
        // The null checks run at construction, so CreateItemAsync can use these fields without
        // checking them again.
        this.settingsProvider = settingsProvider ?? throw new ArgumentNullException(nameof(settingsProvider));
        this.selectedTimeType = selectedTimeType ?? throw new ArgumentNullException(nameof(selectedTimeType));
        this.callDataSourceFactory = callDataSourceFactory ?? throw new ArgumentNullException(nameof(callDataSourceFactory));
        this.exceptionDataSourceFactory = exceptionDataSourceFactory ?? throw new ArgumentNullException(nameof(exceptionDataSourceFactory));
    }

    /// <summary>
    /// Asynchronously creates a call timeline item.
    /// </summary>
    /// <param name="database">The session database.</param>
    /// <param name="keys">Visualization keys.</param>
    /// <param name="name">The call node name.</param>
    /// <param name="description">The call description.</param>
    /// <param name="nonRecursiveCallTreeNodeIds">The identifiers of call tree nodes to visualize them without recursion.</param>
    /// <param name="recursiveCallTreeNodeIds">The identifiers of call tree nodes to visualize them with recursion.</param>
    /// <param name="cancellationToken">A token to monitor for cancellation requests.</param>
    /// <returns>The timeline item.</returns>
    public async Task<ITimelineItem> CreateItemAsync(ISessionDatabase database, CallItemKeys keys, string name, string description, IEnumerable<long> nonRecursiveCallTreeNodeIds, IEnumerable<long> recursiveCallTreeNodeIds, CancellationToken cancellationToken = default)
    {
        // The description is not validated and may be null. The name must be non-empty because it
        // goes into every sub-item's legend name through FormatLegendName.
        ArgumentNullException.ThrowIfNull(database);
        ArgumentNullException.ThrowIfNull(keys);
        ArgumentException.ThrowIfNullOrEmpty(name);
        ArgumentNullException.ThrowIfNull(nonRecursiveCallTreeNodeIds);
        ArgumentNullException.ThrowIfNull(recursiveCallTreeNodeIds);
        
        // Read once per created item and given to both time builders, so they always agree on
        // whether blocking time exists. Awaiting it here means the builder receives a plain bool
        // rather than a task.
        bool isBlockingTimeAvailable = await database.InvokeAsync(c => c.Connection.Headers.BlockingTimeAvailable, cancellationToken);
        // The two time builders differ only in their keys, names and descriptions, and in the
        // final withChildren flag. That flag goes both to CreateTimeDataSource and to
        // InitializeTimeSeries, so data and styling stay paired. The lambdas capture the database
        // and both id sequences rather than enumerating them now. Concat is lazy as well, so the
        // exception data source receives a combined view of both sequences.
        return new CallItemBuilder
        {
            Keys = keys,
            Name = name,
            Description = description,
            SettingsProvider = this.settingsProvider,
            TimeWithoutChildrenItem = new TimeItemBuilder
            {
                Keys = keys.TimeWithoutChildren,
                Name = ItemNames.TimeWithoutChildren,
                LegendName = TimelineCompositionHelper.FormatLegendName(name, ItemNames.TimeWithoutChildren),
                Description = Strings.CallTimeWithoutChildrenTimelineItemDescription,
                SettingsProvider = this.settingsProvider,
                DataSourceFactory = timeType => this.callDataSourceFactory.CreateTimeDataSource(database, nonRecursiveCallTreeNodeIds, recursiveCallTreeNodeIds, timeType, false),
                OnSeriesCreated = (visualization, args) => InitializeTimeSeries(visualization, args, false),
                SelectedTimeType = this.selectedTimeType,
                IsBlockingTimeAvailable = isBlockingTimeAvailable
            },
            TimeWithChildrenItem = new TimeItemBuilder
            {
                Keys = keys.TimeWithChildren,
                Name = ItemNames.TimeWithChildren,
                LegendName = TimelineCompositionHelper.FormatLegendName(name, ItemNames.TimeWithChildren),
                Description = Strings.CallTimeWithChildrenTimelineItemDescription,
                SettingsProvider = this.settingsProvider,
                DataSourceFactory = timeType => this.callDataSourceFactory.CreateTimeDataSource(database, nonRecursiveCallTreeNodeIds, recursiveCallTreeNodeIds, timeType, true),
                OnSeriesCreated = (visualization, args) => InitializeTimeSeries(visualization, args, true),
                SelectedTimeType = this.selectedTimeType,
                IsBlockingTimeAvailable = isBlockingTimeAvailable
            },
            ExceptionThrowCountItem = new LineItemBuilder
            {
                Key = keys.ExceptionThrowCount,
                Name = ItemNames.ExceptionThrowCount,
                LegendName = TimelineCompositionHelper.FormatLegendName(name, ItemNames.ExceptionThrowCount),
                Description = Strings.ExceptionThrowCountTimelineItemDescription,
                Settings = this.settingsProvider.GetVisualizationSettings(keys.ExceptionThrowCount),
                DataSource = this.exceptionDataSourceFactory.CreateExceptionThrowCountDataSource(database, nonRecursiveCallTreeNodeIds.Concat(recursiveCallTreeNodeIds)),
                OnSeriesCreated = ExceptionItemHelper.InitializeExceptionThrowCountSeries
            }
        }.CreateItem();
    }

    /// <summary>
    /// Initializes a timeline series.
    /// </summary>
    /// <param name="visualization">The time type visualization.</param>
    /// <param name="args">The arguments of the series event.</param>
    /// <param name="withChildren">Indicates whether time values include children.</param>
    private void InitializeTimeSeries(TimeTypeVisualization visualization, TimelineSeriesEventArgs<LineSeries> args, bool withChildren)
    {
        // Mutates the series supplied by the event args in place, and returns nothing.
        LineSeries series = args.Series;
        
        // Any time type other than the three listed throws, so a new ProfilerTimeType value needs
        // a color here before it can be shown.
        string color = visualization.TimeType switch
        {
            // Purple
            ProfilerTimeType.Cpu => "#6A1B9A", 
            // Blue
            ProfilerTimeType.Total => "#1565C0",
            // Orange
            ProfilerTimeType.Blocking => "#EF6C00",
            _ => throw new ArgumentOutOfRangeException(nameof(visualization))
        };

        // Color encodes the time type and dash encodes children. For example, Cpu self time is a
        // purple long-dash line and Cpu time with children is a purple solid line, so both stay
        // distinguishable on one plot.
        series.LineStyle = withChildren ? LineStyle.Solid : LineStyle.LongDash;
        series.Color = OxyColor.Parse(color);
        // The thickness is fixed at 1 and is not taken from the visualization settings.
        series.StrokeThickness = 1;
    }

    /// <summary>
    /// Holds display names for items.
    /// </summary>
    private static class ItemNames
    {
        /// <summary>
        /// These are expression-bodied, so each access reads the current value from Strings instead
        /// of caching it when the type initializes.
        /// </summary>
        public static string TimeWithoutChildren => Strings.TimeSelf;
        public static string TimeWithChildren => Strings.TimeWithChildren;
        public static string ExceptionThrowCount => Strings.Exceptions;
    }
}
