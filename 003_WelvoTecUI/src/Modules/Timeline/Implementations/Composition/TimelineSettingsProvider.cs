using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

/// <summary>
/// Provides access to timeline item settings stored as keyed services.
/// </summary>
/// <param name="services">
/// The service provider used to resolve keyed settings.
/// </param>
internal class TimelineSettingsProvider(IServiceProvider services) : ITimelineSettingsProvider
{
    /// <summary>
    /// Guards the primary-constructor parameter so a missing provider fails at construction rather
    /// than at the first lookup.
    /// </summary>
    private readonly IServiceProvider services = services ?? throw new ArgumentNullException(nameof(services));

    /// <summary>
    /// Gets the settings associated with the specified timeline item key.
    /// </summary>
    /// <typeparam name="T">
    /// The type of settings to retrieve.
    /// </typeparam>
    /// <param name="key">
    /// The key identifying the timeline item whose settings should be retrieved.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// Any parameter is null.
    /// </exception>
    /// <returns>
    /// The settings object registered for the specified key.
    /// </returns>
    public T GetItemSettings<T>(string key)
    {
        ArgumentNullException.ThrowIfNull(key);

        // The key must match the one used at registration exactly. An unregistered key or type
        // throws InvalidOperationException, so every key built by the item key classes needs a
        // registered settings object of the requested type.
        return services.GetRequiredKeyedService<T>(key);
    }
}
