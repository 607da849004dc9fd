/*
 * Derives exception keys from one base key, so "SelectedException" gives
 * "SelectedException.ThrowCount"; a null key throws.
 */
namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;

internal class ExceptionItemKeys(string key)
{
    public string Group { get; } = key ?? throw new ArgumentNullException(nameof(key));

    public string ThrowCount { get; } = TimelineItemKeys.Combine(key, nameof(ThrowCount));
}
