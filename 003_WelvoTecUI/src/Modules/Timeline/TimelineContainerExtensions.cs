/*
 * Registers timeline settings objects with the dependency-injection container, each tied to an
 * item key. The group and visualization helpers check their arguments and then call AddSettings
 * with optional defaults. The time-item helper builds on them, registering one group setting and
 * four visualization settings from the five keys of a TimeItemKeys. Every method returns the same
 * collection, so calls can be chained.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline;

internal static class TimelineContainerExtensions
{
    public static IServiceCollection AddTimelineGroupSettings(this IServiceCollection services, string itemKey, TimelineGroupSettings? defaults = null)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(itemKey);

        // The item key is passed for both key arguments, and a null defaults value is passed
        // through as is.
        services.AddSettings<ITimelineGroupSettings, TimelineGroupSettings>(defaults, itemKey, itemKey);
        return services;
    }

    public static IServiceCollection AddTimelineVisualizationSettings(this IServiceCollection services, string itemKey, TimelineVisualizationSettings? defaults = null)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(itemKey);

        services.AddSettings<ITimelineVisualizationSettings, TimelineVisualizationSettings>(defaults, itemKey, itemKey);
        return services;
    }

    public static IServiceCollection AddTimelineTimeItemSettings(this IServiceCollection services, TimeItemKeys itemKeys, TimelineGroupSettings? groupDefaults = null, TimelineVisualizationSettings? autoSelectDefaults = null, TimelineVisualizationSettings? cpuTimeDefaults = null, TimelineVisualizationSettings? blockingTimeDefaults = null, TimelineVisualizationSettings? totalTimeDefaults = null)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(itemKeys);

        // Each defaults argument goes with one key: groupDefaults with Group, and the four
        // visualization defaults with AutoSelect, CpuTime, BlockingTime and TotalTime, in that
        // order.
        services.AddTimelineGroupSettings(itemKeys.Group, groupDefaults);
        services.AddTimelineVisualizationSettings(itemKeys.AutoSelect, autoSelectDefaults);
        services.AddTimelineVisualizationSettings(itemKeys.CpuTime, cpuTimeDefaults);
        services.AddTimelineVisualizationSettings(itemKeys.BlockingTime, blockingTimeDefaults);
        services.AddTimelineVisualizationSettings(itemKeys.TotalTime, totalTimeDefaults);

        return services;
    }
}
