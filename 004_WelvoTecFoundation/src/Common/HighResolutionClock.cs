using System.Runtime.InteropServices;

namespace WelvoTec.Foundation.Common;

/// <summary>
/// Wraps the Windows performance counter (elsewhere the system's monotonic clock, through
/// Stopwatch); raw counts become seconds only after dividing by Frequency.
/// </summary>
public static class HighResolutionClock
{
    [DllImport("kernel32.dll")]
    static extern bool QueryPerformanceCounter(out long value);

    [DllImport("kernel32.dll")]
    static extern bool QueryPerformanceFrequency(out long value);

    public static long Frequency { get; }

    /// <summary>
    /// The frequency is read once, when the class is first used; a failure surfaces as a type
    /// initialization error on every later access.
    /// </summary>
    static HighResolutionClock()
    {
        if (!OperatingSystem.IsWindows())
        {
            Frequency = System.Diagnostics.Stopwatch.Frequency;
        }
        else if (!QueryPerformanceFrequency(out var value))
        {
            throw new NotSupportedException("QueryPerformanceFrequency is not supported.");
        }
        else
        {
            Frequency = value;
        }
    }

    public static long Counter
    {
        get
        {
            if (!OperatingSystem.IsWindows())
            {
                return System.Diagnostics.Stopwatch.GetTimestamp();
            }

            if (!QueryPerformanceCounter(out var value))
            {
                throw new NotSupportedException("QueryPerformanceCounter is not supported.");
            }

            return value;
        }
    }

    public static PreciseTimeSpan CounterAsPreciseTimeSpan
    {
        get
        {
            var counter = Counter;
            // Example: a counter of 30,000,000 at a frequency of 10,000,000 gives 3.0 seconds.
            double seconds = (double)counter / Frequency;
            return PreciseTimeSpan.FromTicks((long)(seconds * PreciseTimeSpan.TicksPerSecond));
        }
    }

}
