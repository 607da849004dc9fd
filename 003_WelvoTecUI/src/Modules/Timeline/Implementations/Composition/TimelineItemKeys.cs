/*
 * Holds the root key names of the timeline items and the dot-joining rule every key class uses to
 * build child keys.
 */
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Calls;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

internal static class TimelineItemKeys
{
    public static string Root => nameof(Root);

    /// <summary>
    /// Joins with '.', so ("Total", "Profiled") yields "Total.Profiled"; a null array throws.
    /// </summary>
    public static string Combine(params string[] keys)
    {
        ArgumentNullException.ThrowIfNull(keys);

        return string.Join('.', keys);
    }

    public static TotalItemKeys Total { get; } = new(nameof(Total));

    public static CallItemKeys SelectedCall { get; } = new(nameof(SelectedCall));

    public static ExceptionItemKeys SelectedException { get; } = new(nameof(SelectedException));
}
