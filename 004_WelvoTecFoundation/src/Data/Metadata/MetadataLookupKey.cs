/*
 * Secondary index keys that pair a lookup type with a value. The generic struct compares and
 * hashes both parts together, so keys built from the same type and value land in the same lookup
 * group. The non-generic Create lets callers have T inferred.
 */
using System;

namespace WelvoTec.Foundation.Data.Metadata;

public static class MetadataLookupKey
{
    public static MetadataLookupKey<T> Create<T>(MetadataLookupType type, T value)
    {
        return new MetadataLookupKey<T>(type, value);
    }
}

public struct MetadataLookupKey<T> : IEquatable<MetadataLookupKey<T>>
{
    public MetadataLookupKey(MetadataLookupType type, T value)
    {
        // A null value is rejected here.
        if (value == null)
            throw new ArgumentNullException(nameof(value));

        this.Type = type;
        this.Value = value;
    }

    public MetadataLookupType Type { get; }

    public T Value { get; }
        
    public override bool Equals(object? obj)
    {
        if (obj is MetadataLookupKey<T> key)
            return this.Equals(key);
        return false;
    }

    public bool Equals(MetadataLookupKey<T> other)
    {
        return this.Tuple.Equals(other.Tuple);
    }

    public override int GetHashCode()
    {
        // Hashes the same tuple that Equals compares, so equal keys always produce equal hash
        // codes.
        return System.HashCode.Combine(this.Tuple);
    }

    private (MetadataLookupType, T) Tuple => (this.Type, this.Value);
}
