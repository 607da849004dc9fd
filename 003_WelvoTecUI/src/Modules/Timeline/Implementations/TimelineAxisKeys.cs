/*
 * String keys for looking up timeline plot axes; each key equals its own property name.
 */
namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal static class TimelineAxisKeys
{
    public static string SessionTime { get; } = nameof(SessionTime);
    public static string ElapsedTime { get; } = nameof(ElapsedTime);
    public static string ExceptionThrowCount { get; } = nameof(ExceptionThrowCount);
}
