/*
 * Turns profiler time spans, and the enums choosing how they are shown, into localized display
 * text from Strings. ToString shows a time as a share of a total, a tick count, milliseconds or
 * seconds. The ToName overloads give display names for the enums. An unknown enum value throws.
 */
using WelvoTec.Foundation.Common;
using static WelvoTec.Shared.Exceptions;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Core.Helpers;

internal static class ProfilerTimeExtensions
{
    /// <summary>
    /// For Percent, a zero total shows 0 formatted with P3. Otherwise the ratio time/total is
    /// shown, e.g. 1 of 400000 ticks is 0.0000025, which is below 0.00001 and so shows as
    /// SmallerThanX with 0.00001 in P3.
    /// </summary>
    public static string ToString(this PreciseTimeSpan time, ProfilerTimeFormat format, PreciseTimeSpan totalTime) => format switch
    {
        ProfilerTimeFormat.Percent => totalTime.Ticks == 0
            ? FormatNumber(0, 0.00001, "P3")
            : double.IsNaN((double)time.Ticks / totalTime.Ticks) ? string.Empty : FormatNumber((double)time.Ticks / totalTime.Ticks, 0.00001, "P3"),
        ProfilerTimeFormat.Ticks => string.Format(Strings.XTicks, time.Ticks.ToString(format: "N0")),
        ProfilerTimeFormat.Milliseconds => string.Format(Strings.XMilliseconds, FormatNumber(time.TotalMilliseconds)),
        ProfilerTimeFormat.Seconds => string.Format(Strings.XSeconds, FormatNumber(time.TotalSeconds)),
        _ => throw Argument.InvalidEnumValue(format),
    };

    /// <summary>
    /// A value above zero but below minimum shows as SmallerThanX with the minimum, instead of
    /// rounding to zero. For example, 0.0004 ms with the defaults prints the 0.001 limit. Zero and
    /// negative values are formatted as they are.
    /// </summary>
    private static string FormatNumber(double value, double minimum = 0.001, string format = "N3") => value > 0 && value < minimum ? string.Format(Strings.SmallerThanX, minimum.ToString(format)) : value.ToString(format);

    public static string ToName(this ProfilerTimeType timeType) => timeType switch
    {
        ProfilerTimeType.Total => Strings.TotalTime,
        ProfilerTimeType.Cpu => Strings.CpuTime,
        ProfilerTimeType.Blocking => Strings.BlockingTime,
        _ => throw Argument.InvalidEnumValue(timeType),
    };

    public static string ToName(this ProfilerTimeFormat timeFormat) => timeFormat switch
    {
        ProfilerTimeFormat.Percent => Strings.Percent,
        ProfilerTimeFormat.Ticks => Strings.Ticks,
        ProfilerTimeFormat.Milliseconds => Strings.Milliseconds,
        ProfilerTimeFormat.Seconds => Strings.Seconds,
        _ => throw Argument.InvalidEnumValue(timeFormat),
    };
}
