/*
 * Holds CPU and blocking durations and derives the total as their sum on each read. Arithmetic
 * works component by component. Scaling multiplies or divides the raw tick counts as doubles and
 * rounds each back through Round. ToTuple freezes the derived total into a ProfilerTimeTuple.
 */
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Common;

public readonly struct ProfilerTimeSpan : IEquatable<ProfilerTimeSpan>
{
    public ProfilerTimeSpan(long cpuTicks, long blockingTicks)
        : this(new PreciseTimeSpan(cpuTicks), new PreciseTimeSpan(blockingTicks))
    {
    }

    public ProfilerTimeSpan(PreciseTimeSpan cpuTime, PreciseTimeSpan blockingTime)
    {
        CpuTime = cpuTime;
        BlockingTime = blockingTime;
    }

    public PreciseTimeSpan CpuTime { get; }

    public PreciseTimeSpan BlockingTime { get; }

    /// <summary>
    /// Computed on every read, never stored; PreciseTimeSpan addition throws OverflowException if
    /// the sum leaves the long range.
    /// </summary>
    public PreciseTimeSpan TotalTime => CpuTime + BlockingTime;

    /// <summary>
    /// Any value outside the three known kinds throws the exception returned by
    /// Argument.InvalidEnumValue.
    /// </summary>
    public PreciseTimeSpan GetTimeType(ProfilerTimeType timeType)
    {
        return timeType switch
        {
            ProfilerTimeType.Total => TotalTime,
            ProfilerTimeType.Cpu => CpuTime,
            ProfilerTimeType.Blocking => BlockingTime,
            _ => throw Argument.InvalidEnumValue(timeType, nameof(timeType))
        };
    }

    public override bool Equals(object obj)
    {
        if (obj is ProfilerTimeSpan other)
        {
            return Equals(other);
        }
        return false;
    }

    public bool Equals(ProfilerTimeSpan other)
    {
        return CpuTime.Equals(other.CpuTime) && BlockingTime.Equals(other.BlockingTime);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(CpuTime, BlockingTime);
    }

    public static bool operator ==(ProfilerTimeSpan a, ProfilerTimeSpan b) => a.Equals(b);
    public static bool operator !=(ProfilerTimeSpan a, ProfilerTimeSpan b) => !a.Equals(b);

    /// <summary>
    /// Example: CPU 3 ticks and blocking 5 ticks times 0.5 give 1.5 and 2.5, which Math.Round turns
    /// into 2 and 2 because halves round to even.
    /// </summary>
    public static ProfilerTimeSpan operator *(ProfilerTimeSpan a, double b)
    {
        return Round(a.CpuTime.Ticks * b, a.BlockingTime.Ticks * b);
    }

    public static ProfilerTimeSpan operator /(ProfilerTimeSpan a, double b)
    {
        return Round(a.CpuTime.Ticks / b, a.BlockingTime.Ticks / b);
    }

    public static ProfilerTimeSpan operator +(ProfilerTimeSpan a, ProfilerTimeSpan b) =>
        new(a.CpuTime + b.CpuTime, a.BlockingTime + b.BlockingTime);

    public static ProfilerTimeSpan operator -(ProfilerTimeSpan a, ProfilerTimeSpan b) =>
        new(a.CpuTime - b.CpuTime, a.BlockingTime - b.BlockingTime);

    /// <summary>
    /// Throws OverflowException if either component holds PreciseTimeSpan.MinValue.
    /// </summary>
    public static ProfilerTimeSpan operator -(ProfilerTimeSpan a) => new(-a.CpuTime, -a.BlockingTime);

    public override string ToString() => $"Cpu: {CpuTime}, Blocking: {BlockingTime}";

    public ProfilerTimeTuple ToTuple()
    {
        return new(this);
    }

    public static readonly ProfilerTimeSpan Zero = new(0, 0);

    public static ProfilerTimeSpan Round(double cpuTicks, double blockingTicks) =>
        new((long)Math.Round(cpuTicks), (long)Math.Round(blockingTicks));
}
