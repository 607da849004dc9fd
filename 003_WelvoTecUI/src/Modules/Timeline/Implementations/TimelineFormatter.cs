/*
 * Creates label formatters for timeline axes. Each returned delegate reads the axis when it runs,
 * not when it is created, so labels follow the current range and major step as the user zooms.
 * Decimal places come from the major step.
 */
using System.Globalization;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using OxyPlot.Axes;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal static class TimelineFormatter
{
    public static Func<double, string> CreateElapsedTimeFormatter(ProfilerTimeFormat format, Axis axis)
    {
        ArgumentNullException.ThrowIfNull(axis);

        if (format == ProfilerTimeFormat.Percent)
        {
            return value =>
            {
                // Percent divides by the largest data value, and falls back to the visible maximum
                // when that is zero or negative. For example, value 250 with DataMaximum 1000
                // becomes 25 percent under P0 in the current culture.
                var max = axis.DataMaximum > 0 ? axis.DataMaximum : axis.ActualMaximum;
                return (value / max).ToString("P0");
            };
        }

        // Converts the axis values, which are PreciseTimeSpan ticks (1e7 per millisecond), for
        // display.
        var convertUnit = format switch
        {
            ProfilerTimeFormat.Ticks => (Func<double, double>)(x => x),
            ProfilerTimeFormat.Milliseconds => x => x / PreciseTimeSpan.TicksPerMillisecond,
            ProfilerTimeFormat.Seconds => x => x / PreciseTimeSpan.TicksPerSecond,
            _ => throw new NotImplementedException(),
        };

        // Percent has already returned, so only the three unit formats reach these switches; any
        // other value throws.
        var template = format switch
        {
            ProfilerTimeFormat.Ticks => Strings.XTicks,
            ProfilerTimeFormat.Milliseconds => Strings.XMilliseconds,
            ProfilerTimeFormat.Seconds => Strings.XSeconds,
            _ => throw new NotImplementedException(),
        };

        return value =>
        {
            // The major step goes through the same unit conversion as the value, so the decimal
            // places match the displayed unit rather than raw ticks.
            var formatted = FormatNumber(convertUnit(value), convertUnit(axis.ActualMajorStep));
            return string.Format(template, formatted);
        };
    }

    public static Func<double, string> CreateNumberFormatter(Axis axis)
    {
        ArgumentNullException.ThrowIfNull(axis);

        return value =>
        {
            return FormatNumber(value, axis.ActualMajorStep);
        };
    }

    public static string FormatNumber(double value, double majorStep)
    {
        // Gives one decimal place for a step between 1 and 10, and one more for each smaller power
        // of ten. Step 10 gives N0, step 1 gives N1, step 0.5 gives N2, and step 0.05 gives
        // floor(−1.3) = −2, so N3.
        var formatPrecision = Math.Max(0, 1 - (int)Math.Floor(Math.Log10(majorStep)));
        var format = "N" + formatPrecision.ToString(CultureInfo.InvariantCulture);
        // Formatted in the current culture, so group and decimal separators follow the user's
        // locale.
        return value.ToString(format);
    }
}
