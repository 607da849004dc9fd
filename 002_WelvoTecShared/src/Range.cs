/*
 * Immutable begin/end pair with value equality; Begin and End are stored exactly as given.
 */
using System.Runtime.CompilerServices;

namespace WelvoTec.Shared;

public readonly struct Range<T>(T begin, T end) : IEquatable<Range<T>> where T : IEquatable<T>
{
    public T Begin { get; } = begin;
    public T End { get; } = end;

    public bool Equals(Range<T> other)
    {
        return Begin.Equals(other.Begin)
            && End.Equals(other.End);
    }

    public override bool Equals(object? obj) => obj is Range<T> other && Equals(other);

    /// <summary>
    /// Hashes both ends, matching Equals, so equal ranges hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Begin, End);

    public static bool operator ==(Range<T> x, Range<T> y) => x.Equals(y);
    public static bool operator !=(Range<T> x, Range<T> y) => !(x == y);
}
