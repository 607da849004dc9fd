/*
 * Wires the timeline tool into the application. ConfigureServices registers the view models, plots
 * and view as transient, and the services, data-source factories, item factories and settings as
 * singletons. It then registers per-item settings along with their starting defaults.
 * OnInitialized runs against the built provider: it activates the theme service, adds the timeline
 * view to the docking service's tool views, and activates the controller last.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Timeline.Implementations;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Calls;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;
using WelvoTec.UI.Modules.Timeline.Implementations.Data.Calls;
using WelvoTec.UI.Modules.Timeline.Implementations.Data.Snapshots;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Views;

namespace WelvoTec.UI.Modules.Timeline;

internal class TimelineModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // A transient registration yields a new instance on each resolution, while the singletons
        // below are shared by every consumer of this container.
        services.AddTransient<ITimelineViewModel, TimelineViewModel>();
        services.AddTransient<IOverviewPlot, OverviewPlot>();
        services.AddTransient<IMainPlot, MainPlot>();
        services.AddTransient<IMousePopupModel, MousePopupModel>();
        services.AddTransient<TimelineView>();
        services.AddSingleton<ITimelineThemeService, TimelineThemeService>();
        services.AddSingleton<ITimelineRangeSelectionService, TimelineRangeSelectionService>();
        services.AddSingleton<ITimelineCommands, TimelineCommands>();
        services.AddSingleton<ITimelineController, TimelineController>();
        services.AddSingleton<ITimelineRangeService, TimelineRangeService>();
        services.AddSingleton<ITimelinePlotService, TimelinePlotService>();
        services.AddSingleton<ITimelineItemService, TimelineItemService>();
        services.AddSingleton<ITimelineInfoService, TimelineInfoService>();

        services.AddSingleton<IExceptionTimelineDataSourceFactory, ExceptionTimelineDataSourceFactory>();
        services.AddSingleton<ICallTimelineDataSourceFactory, CallTimelineDataSourceFactory>();
        services.AddSingleton<ISnapshotTimelineDataSourceFactory, SnapshotTimelineDataSourceFactory>();
        services.AddSingleton<IExceptionItemFactory, ExceptionItemFactory>();
        services.AddSingleton<ICallItemFactory, CallItemFactory>();
        services.AddSingleton<ITotalItemFactory, TotalItemFactory>();
        services.AddSingleton<ITimelineSettingsProvider, TimelineSettingsProvider>();
        // AddSettings is called here with no defaults or key arguments, unlike the per-item
        // registrations in AddItemSettings.
        services.AddSettings<ITimelineSettings, TimelineSettings>();

        AddItemSettings(services);
    }

    private static void AddItemSettings(IServiceCollection services)
    {
        // Only a few items start enabled. The Total group is expanded. IsChecked is set on the
        // AutoSelect visualization of profiled elapsed time and of selected-call time with
        // children. It is also set on the profiled total, selected-call and selected-exception
        // throw counts. Every omitted defaults argument stays null.
        services
            .AddTimelineGroupSettings(TimelineItemKeys.Total.Group, new TimelineGroupSettings { IsExpanded = true })
            .AddTimelineGroupSettings(TimelineItemKeys.Total.Profiled.Group)
            .AddTimelineGroupSettings(TimelineItemKeys.Total.Unprofiled.Group)
            .AddTimelineTimeItemSettings(TimelineItemKeys.Total.Profiled.ElapsedTime, null, new TimelineVisualizationSettings { IsChecked = true })
            .AddTimelineTimeItemSettings(TimelineItemKeys.Total.Unprofiled.ElapsedTime)
            .AddTimelineVisualizationSettings(TimelineItemKeys.Total.Profiled.ExceptionThrowCount, new TimelineVisualizationSettings { IsChecked = true })
            .AddTimelineVisualizationSettings(TimelineItemKeys.Total.Unprofiled.ExceptionThrowCount)
            .AddTimelineGroupSettings(TimelineItemKeys.SelectedCall.Group)
            .AddTimelineTimeItemSettings(TimelineItemKeys.SelectedCall.TimeWithoutChildren)
            .AddTimelineTimeItemSettings(TimelineItemKeys.SelectedCall.TimeWithChildren, null, new TimelineVisualizationSettings { IsChecked = true })
            .AddTimelineVisualizationSettings(TimelineItemKeys.SelectedCall.ExceptionThrowCount, new TimelineVisualizationSettings { IsChecked = true })
            .AddTimelineGroupSettings(TimelineItemKeys.SelectedException.Group)
            .AddTimelineVisualizationSettings(TimelineItemKeys.SelectedException.ThrowCount, new TimelineVisualizationSettings { IsChecked = true });
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);
        // The theme service is activated before the view is resolved and docked, and the
        // controller only after the view has been added to the tool views.
        services.GetRequiredService<ITimelineThemeService>().IsActive = true;

        var dockingService = services.GetRequiredService<IDockingService>();
        // TimelineView is registered as transient, so this resolution creates the instance that is
        // placed in the dock.
        var toolView       = services.GetRequiredService<TimelineView>();
        dockingService.ToolViews.Add(toolView);

        services.GetRequiredService<ITimelineController>().IsActive = true;
    }
}
