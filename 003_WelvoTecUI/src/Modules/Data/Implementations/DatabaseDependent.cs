/*
 * Pairs a value with the session database it came from, as an immutable struct with value
 * equality. The static From helper checks the database and lets the compiler infer T. Two
 * instances are equal only when their databases are equal by that type's Equals and their values
 * are equal by the default comparer for T.
 */
using System;
using System.Collections.Generic;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal static class DatabaseDependent
{
    public static DatabaseDependent<T> From<T>(ISessionDatabase database, T value)
    {
        ArgumentNullException.ThrowIfNull(database);

        return new DatabaseDependent<T>(database, value);
    }
}

internal readonly struct DatabaseDependent<T> : IDatabaseDependent<T>, IEquatable<DatabaseDependent<T>>
{
    public DatabaseDependent(ISessionDatabase database, T value)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
        Value = value;
    }

    public ISessionDatabase Database { get; }

    public T Value { get; }

    public bool Equals(DatabaseDependent<T> other)
    {
        return Database.Equals(other.Database)
            && EqualityComparer<T>.Default.Equals(Value, other.Value);
    }

    public override bool Equals(object? obj)
    {
        return obj is DatabaseDependent<T> d && Equals(d);
    }

    public static bool operator ==(DatabaseDependent<T> a, DatabaseDependent<T> b) => a.Equals(b);

    public static bool operator !=(DatabaseDependent<T> a, DatabaseDependent<T> b) => !(a == b);

    /// <summary>
    /// Hashes the same two members that Equals compares, so equal instances get equal hash codes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Database, Value);
}
