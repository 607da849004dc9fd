/*
 * Maps a CLR type T to a SQLite storage type plus two conversions: reading a column from a
 * SqliteDataReader back into T, and turning a T into a parameter value. Default is built once for
 * each closed T from a fixed table of numeric, date, text, blob and tick-based types; Nullable<>
 * wrappers and enums reuse the entry of their underlying type. Reads reject a database NULL when T
 * cannot hold null, and writes send DBNull for null values.
 */
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Commands;

internal class TypeMapper<T>
{
    /// <summary>
    /// Is null when T has no entry in GetComponents, so callers must check it before use; it is
    /// computed once for each closed T.
    /// </summary>
    public static TypeMapper<T> Default { get; } = CreateDefault();

    private readonly ToOriginal toOriginalValue;
    private readonly ToConverted toConvertedValue;
    /// <summary>
    /// True for reference types and Nullable&lt;&gt;; for example string or int? may read NULL,
    /// while int may not.
    /// </summary>
    private readonly bool isNullable;

    public SqliteType SqliteType { get; }

    private TypeMapper(SqliteType sqliteType, ToOriginal toOriginalValue, ToConverted toConvertedValue)
    {
        SqliteType = sqliteType;
        this.toOriginalValue = toOriginalValue ?? throw new ArgumentNullException(nameof(toOriginalValue));
        this.toConvertedValue = toConvertedValue;

        var type = typeof(T);
        isNullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
    }

    public T ToOriginalValue( SqliteDataReader reader, int ordinal)
    {
        ArgumentNullException.ThrowIfNull(reader);

        // A NULL column yields default(T) only when T can hold null; for a plain value type it
        // throws instead of returning zero.
        if (reader.IsDBNull(ordinal))
        {
            if (!isNullable)
            {
                throw new InvalidOperationException($"Cannot convert null to {typeof(T)}.");
            }

            return default!;
        }

        // The cast unboxes what the reader delegate returned; for an enum T that object is already
        // of the enum type, produced by Enum.ToObject.
        return (T)toOriginalValue(reader, ordinal);
    }

    /// <summary>
    /// Without a converter the value goes out unchanged; only TimeSpan and PreciseTimeSpan are
    /// turned into their Int64 tick counts.
    /// </summary>
    public object ToConvertedValue(T originalValue)
    {
        if (originalValue == null)
        {
            return DBNull.Value;
        }

        if (toConvertedValue != null)
        {
            return toConvertedValue(originalValue);
        }

        return originalValue;
    }

    private static TypeMapper<T>? CreateDefault()
    {
        var type = typeof(T);
        // Nullable<> is stripped first so that int? and int share one entry, while isNullable is
        // still taken from the original T.
        type = Nullable.GetUnderlyingType(type) ?? type;

        Type? enumType = null;
        if (type.IsEnum)
        {
            // work with the underlying value and then cast back, e.g. Enum.ToObject
            enumType = type;
            type = Enum.GetUnderlyingType(type);
        }

        // An unsupported type makes Default null rather than throwing.
        if (GetComponents(type) is not (var sqliteType, var toOriginalValue, var toConvertedValue))
        {
            return null;
        }

        if (enumType != null)
        {
            var getUnderlyingValue = toOriginalValue;
            // The local copy is needed because toOriginalValue is reassigned here: capturing it
            // directly would make the lambda call itself. For an enum backed by int, the value is
            // read with GetInt32 and then wrapped by Enum.ToObject.
            toOriginalValue = (r, o) => Enum.ToObject(enumType, getUnderlyingValue(r, o));
        }

        return new(sqliteType, toOriginalValue, toConvertedValue!);
    }

    private static (SqliteType Type, ToOriginal OriginalValue, ToConverted? ConvertedValue)? GetComponents(Type type)
    {
        if (type == typeof(bool))
        {
            return (SqliteType.Integer, (r, o) => r.GetBoolean(o), null);
        }
        else if (type == typeof(byte))
        {
            return (SqliteType.Integer, (r, o) => r.GetByte(o), null);
        }
        else if (type == typeof(byte[]))
        {
            return (SqliteType.Blob, (r, o) => r.GetFieldValue<byte[]>(o), null);
        }
        else if (type == typeof(char))
        {
            return (SqliteType.Text, (r, o) => r.GetChar(o), null);
        }
        else if (type == typeof(DateTime))
        {
            return (SqliteType.Text, (r, o) => r.GetDateTime(o), null);
        }
        else if (type == typeof(DateTimeOffset))
        {
            return (SqliteType.Text, (r, o) => r.GetDateTimeOffset(o), null);
        }
        else if (type == typeof(decimal))
        {
            // decimal, like DateTime and DateTimeOffset above, is given Text storage.
            return (SqliteType.Text, (r, o) => r.GetDecimal(o), null);
        }
        else if (type == typeof(double))
        {
            return (SqliteType.Real, (r, o) => r.GetDouble(o), null);
        }
        else if (type == typeof(Guid))
        {
            return (SqliteType.Blob, (r, o) => r.GetGuid(o), null);
        }
        else if (type == typeof(short))
        {
            return (SqliteType.Integer, (r, o) => r.GetInt16(o), null);
        }
        else if (type == typeof(int))
        {
            return (SqliteType.Integer, (r, o) => r.GetInt32(o), null);
        }
        else if (type == typeof(long))
        {
            return (SqliteType.Integer, (r, o) => r.GetInt64(o), null);
        }
        else if (type == typeof(sbyte))
        {
            return (SqliteType.Integer, (r, o) => r.GetFieldValue<sbyte>(o), null);
        }
        else if (type == typeof(float))
        {
            return (SqliteType.Real, (r, o) => r.GetFloat(o), null);
        }
        else if (type == typeof(string))
        {
            return (SqliteType.Text, (r, o) => r.GetString(o), null);
        }
        else if (type == typeof(ushort))
        {
            return (SqliteType.Integer, (r, o) => r.GetFieldValue<ushort>(o), null);
        }
        else if (type == typeof(uint))
        {
            return (SqliteType.Integer, (r, o) => r.GetFieldValue<uint>(o), null);
        }
        else if (type == typeof(ulong))
        {
            return (SqliteType.Integer, (r, o) => r.GetFieldValue<ulong>(o), null);
        }
        else if (type == typeof(TimeSpan))
        {
            // TimeSpan is stored as its Int64 tick count and rebuilt with new TimeSpan(ticks); for
            // example, 1.5 seconds is written as 15000000.
            return (SqliteType.Integer,
                (r, o) => new TimeSpan(r.GetInt64(o)),
                v => ((TimeSpan)v).Ticks);
        }
        else if (type == typeof(WelvoTec.Foundation.Common.PreciseTimeSpan))
        {
            // PreciseTimeSpan makes the same tick-count round trip, through its Ticks property and
            // its Int64 constructor.
            return (SqliteType.Integer,
                (r, o) => new Foundation.Common.PreciseTimeSpan(r.GetInt64(o)),
                v => ((Foundation.Common.PreciseTimeSpan)v).Ticks);
        }

        // Any type not listed above, including other structs and classes, has no mapping.
        return null;
    }

    /// <summary>
    /// Both delegates work on object so that one table can serve every T; ToOriginalValue casts the
    /// result back to T.
    /// </summary>
    private delegate object ToConverted(object originalValue);

    private delegate object ToOriginal(SqliteDataReader reader, int ordinal);
}
