/*
 * Immutable result holding a call tree node's elapsed time and hit count over a range. It is
 * compared by value through Equals, the == and != operators and the hash code.
 */
using System;
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Data.Reading;

public class CallTreeStatisticSpan : IEquatable<CallTreeStatisticSpan?>
{
    public CallTreeStatisticSpan(ProfilerTimeSpan elapsedTime, double hitCount)
    {
        ElapsedTime = elapsedTime;
        HitCount = hitCount;
    }

    public ProfilerTimeSpan ElapsedTime { get; }

    public double HitCount { get; }

    public override bool Equals(object? obj) =>
        obj is CallTreeStatisticSpan other && Equals(other);

    public bool Equals(CallTreeStatisticSpan? other)
    {
        // This calls the overloaded ==, which is true against null only when both sides are null.
        if (other == null)
        {
            return false;
        }

        return
            ElapsedTime.Equals(other.ElapsedTime) &&
            HitCount.Equals(other.HitCount);
    }

    public override int GetHashCode()
        => HashCode.Combine(ElapsedTime, HitCount);

    /// <summary>
    /// Two nulls are equal; a single null is unequal to any instance.
    /// </summary>
    public static bool operator ==(CallTreeStatisticSpan a, CallTreeStatisticSpan b)
    {
        if (a is null || b is null)
            return a is null && b is null;

        return
            a.ElapsedTime == b.ElapsedTime &&
            a.HitCount == b.HitCount;
    }

    public static bool operator !=(CallTreeStatisticSpan a, CallTreeStatisticSpan b)
        => !(a == b);

    /// <summary>
    /// Shared empty result with zero time and zero hits.
    /// </summary>
    public static readonly CallTreeStatisticSpan Zero = new(ProfilerTimeSpan.Zero, 0);
}
