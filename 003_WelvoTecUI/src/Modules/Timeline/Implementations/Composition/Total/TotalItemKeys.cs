/*
 * Derives total keys from one base key, so "Total" gives sub-group keys "Total.Profiled" and
 * "Total.Unprofiled"; a null base throws in Group's initializer first.
 */
namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;

internal class TotalItemKeys(string key)
{
    public string Group { get; } = key ?? throw new ArgumentNullException(nameof(key));

    public TotalSubItemKeys Profiled { get; } = new(TimelineItemKeys.Combine(key, nameof(Profiled)));

    public TotalSubItemKeys Unprofiled { get; } = new(TimelineItemKeys.Combine(key, nameof(Unprofiled)));
}
