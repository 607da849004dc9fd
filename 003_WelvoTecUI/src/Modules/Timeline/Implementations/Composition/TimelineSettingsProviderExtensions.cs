using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

/// <summary>
/// Provides extension methods for <see cref="ITimelineSettingsProvider"/> to retrieve timeline-specific settings.
/// </summary>
/// <remarks>
/// These extensions provide convenience methods to access typed settings for groups and visualizations
/// without requiring callers to specify the generic type directly.
/// </remarks>
internal static class TimelineSettingsProviderExtensions
{
    /// <summary>
    /// Gets the group settings associated with the specified key.
    /// </summary>
    /// <param name="provider">
    /// The settings provider.
    /// </param>
    /// <param name="key">
    /// The key identifying the timeline group whose settings should be retrieved.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Any parameter is null.
    /// </exception>
    /// <returns>
    /// The group settings registered for the specified key.
    /// </returns>
    public static ITimelineGroupSettings GetGroupSettings(this ITimelineSettingsProvider provider, string key)
    {
        // The same key may carry both group and visualization settings, because resolution is by
        // key and type together.
        return provider.GetItemSettings<ITimelineGroupSettings>(key);
    }

    /// <summary>
    /// Gets the visualization settings associated with the specified key.
    /// </summary>
    /// <param name="provider">
    /// The settings provider.
    /// </param>
    /// <param name="key">
    /// The key identifying the timeline visualization whose settings should be retrieved.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Any parameter is null.
    /// </exception>
    /// <returns>
    /// The visualization settings registered for the specified key.
    /// </returns>
    public static ITimelineVisualizationSettings GetVisualizationSettings(this ITimelineSettingsProvider provider, string key)
    {
        // Exception throw count items resolve these settings eagerly in the factories, so a
        // missing registration fails while building, before any series is drawn.
        return provider.GetItemSettings<ITimelineVisualizationSettings>(key);
    }
}
