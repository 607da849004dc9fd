/*
 * Derives a sub-group's child keys, so "Total.Unprofiled" gives "Total.Unprofiled.ElapsedTime" and
 * "Total.Unprofiled.ExceptionThrowCount"; a null base throws first.
 */
namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;

internal class TotalSubItemKeys(string key)
{
    public string Group { get; } = key ?? throw new ArgumentNullException(nameof(key));

    public TimeItemKeys ElapsedTime { get; } = new(TimelineItemKeys.Combine(key, nameof(ElapsedTime)));

    public string ExceptionThrowCount { get; } = TimelineItemKeys.Combine(key, nameof(ExceptionThrowCount));
}
