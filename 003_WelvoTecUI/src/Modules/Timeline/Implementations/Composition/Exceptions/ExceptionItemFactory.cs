/*
 * Builds the timeline item for a chosen exception. It checks its arguments, creates a throw-count
 * data source from the database and the given call tree node and exception description ids, and
 * passes it with resolved visualization settings to a line item builder. That builder sits inside
 * an exception group builder. The tree is built at once and wrapped in a completed task, so none
 * of the work runs asynchronously.
 */
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;

internal class ExceptionItemFactory : IExceptionItemFactory
{
    private readonly ITimelineSettingsProvider settingsProvider;
    private readonly IExceptionTimelineDataSourceFactory exceptionDataSourceFactory;

    public ExceptionItemFactory(ITimelineSettingsProvider settingsProvider, IExceptionTimelineDataSourceFactory exceptionDataSourceFactory)
    {
        this.settingsProvider = settingsProvider ?? throw new ArgumentNullException(nameof(settingsProvider));
        this.exceptionDataSourceFactory = exceptionDataSourceFactory ?? throw new ArgumentNullException(nameof(exceptionDataSourceFactory));
    }

    public Task<ITimelineItem> CreateItemAsync(
        ISessionDatabase database,
        ExceptionItemKeys keys,
        string name,
        string? description,
        IEnumerable<long> callTreeNodeIds,
        IEnumerable<long> exceptionDescriptionIds,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(database);
        ArgumentNullException.ThrowIfNull(keys);
        // The name must be non-empty because it also forms the legend name; the description may be
        // null.
        ArgumentException.ThrowIfNullOrEmpty(name);
        ArgumentNullException.ThrowIfNull(callTreeNodeIds);
        ArgumentNullException.ThrowIfNull(exceptionDescriptionIds);

        // Visualization settings and the data source are obtained while this initializer runs, so
        // a missing settings key throws before any item exists.
        var item = new ExceptionItemBuilder
        {
            Keys = keys,
            Name = name,
            Description = description,
            SettingsProvider = settingsProvider,
            ThrowCountItem = new LineItemBuilder
            {
                Key = keys.ThrowCount,
                Name = ItemNames.ThrowCount,
                LegendName = TimelineCompositionHelper.FormatLegendName(name, ItemNames.ThrowCount),
                Description = Strings.ExceptionThrowCountTimelineItemDescription,
                Settings = settingsProvider.GetVisualizationSettings(keys.ThrowCount),
                DataSource = exceptionDataSourceFactory.CreateExceptionThrowCountDataSource(database, callTreeNodeIds, exceptionDescriptionIds),
                OnSeriesCreated = ExceptionItemHelper.InitializeExceptionThrowCountSeries
            },
        };

        return Task.FromResult(item.CreateItem());
    }

    #region ItemNames

    /// <summary>
    /// Display names are read from Strings on each access rather than cached.
    /// </summary>
    private static class ItemNames
    {
        public static string ThrowCount => Strings.ThrowCount;
    }

    #endregion
}
