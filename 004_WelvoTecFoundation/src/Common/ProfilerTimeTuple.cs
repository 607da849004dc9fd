/*
 * Holds CPU, blocking and total durations as three stored values, unlike ProfilerTimeSpan, where
 * the total is derived. Because the total is stored, the constructors accept any total without
 * checking it against the sum. Only the ProfilerTimeSpan constructor fills the total from the
 * span's sum. Every operator works on each component separately, so sums and differences of tuples
 * keep totals consistent with their parts, but scaling rounds each part on its own.
 */
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Common;

public readonly struct ProfilerTimeTuple : IEquatable<ProfilerTimeTuple>
{
    public ProfilerTimeTuple(long cpuTicks, long blockingTicks, long totalTicks) : this(
        new PreciseTimeSpan(cpuTicks), new PreciseTimeSpan(blockingTicks), new PreciseTimeSpan(totalTicks))
    {
    }

    public ProfilerTimeTuple(PreciseTimeSpan cpuTime, PreciseTimeSpan blockingTime, PreciseTimeSpan totalTime)
    {
        CpuTime = cpuTime;
        BlockingTime = blockingTime;
        TotalTime = totalTime;
    }

    public ProfilerTimeTuple(ProfilerTimeSpan time) : this(time.CpuTime, time.BlockingTime, time.TotalTime)
    {
    }

    public PreciseTimeSpan CpuTime { get; }

    public PreciseTimeSpan BlockingTime { get; }

    public PreciseTimeSpan TotalTime { get; }

    /// <summary>
    /// Total returns the stored value here, not a fresh sum of CPU and blocking time.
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
        if (obj is ProfilerTimeTuple other)
        {
            return Equals(other);
        }
        return false;
    }

    public bool Equals(ProfilerTimeTuple other)
    {
        // All three components are compared, so tuples with equal parts but different stored
        // totals are unequal.
        return CpuTime.Equals(other.CpuTime) && BlockingTime.Equals(other.BlockingTime) &&
            TotalTime.Equals(other.TotalTime);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(CpuTime, BlockingTime, TotalTime);
    }

    public static bool operator ==(ProfilerTimeTuple a, ProfilerTimeTuple b) => a.Equals(b);
    public static bool operator !=(ProfilerTimeTuple a, ProfilerTimeTuple b) => !a.Equals(b);

    /// <summary>
    /// Rounding each component alone can break total = CPU + blocking: CPU 1, blocking 1, total 2
    /// times 0.5 give 0.5, 0.5 and 1.0, which round to 0, 0 and 1.
    /// </summary>
    public static ProfilerTimeTuple operator *(ProfilerTimeTuple a, double b)
    {
        return Round(a.CpuTime.Ticks * b, a.BlockingTime.Ticks * b, a.TotalTime.Ticks * b);
    }

    public static ProfilerTimeTuple operator /(ProfilerTimeTuple a, double b)
    {
        return Round(a.CpuTime.Ticks / b, a.BlockingTime.Ticks / b, a.TotalTime.Ticks / b);
    }

    public static ProfilerTimeTuple operator +(ProfilerTimeTuple a, ProfilerTimeTuple b) =>
        new(a.CpuTime + b.CpuTime, a.BlockingTime + b.BlockingTime, a.TotalTime + b.TotalTime);

    public static ProfilerTimeTuple operator -(ProfilerTimeTuple a, ProfilerTimeTuple b) =>
        new(a.CpuTime - b.CpuTime, a.BlockingTime - b.BlockingTime, a.TotalTime - b.TotalTime);

    /// <summary>
    /// Throws OverflowException if any component holds PreciseTimeSpan.MinValue.
    /// </summary>
    public static ProfilerTimeTuple operator -(ProfilerTimeTuple a) => new(-a.CpuTime, -a.BlockingTime, -a.TotalTime);

    /// <summary>
    /// Takes the larger value per component independently, so the result can mix both inputs. For
    /// example, a = (5, 1, 6) and b = (2, 7, 9) give (5, 7, 9), whose total is not 5 + 7.
    /// </summary>
    public static ProfilerTimeTuple Max(ProfilerTimeTuple a, ProfilerTimeTuple b)
    {
        return new ProfilerTimeTuple(
            a.CpuTime > b.CpuTime ? a.CpuTime : b.CpuTime,
            a.BlockingTime > b.BlockingTime ? a.BlockingTime : b.BlockingTime,
            a.TotalTime > b.TotalTime ? a.TotalTime : b.TotalTime);
    }

    public override string ToString() => $"Cpu: {CpuTime}, Blocking: {BlockingTime}, Total: {TotalTime}";

    public static readonly ProfilerTimeTuple Zero = new(0, 0, 0);

    public static ProfilerTimeTuple Round(double cpuTicks, double blockingTicks, double totalTicks) =>
        new((long)Math.Round(cpuTicks), (long)Math.Round(blockingTicks), (long)Math.Round(totalTicks));
}
