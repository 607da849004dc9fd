/*
 * Exposes each known header as a typed property on one connection. Every get and set goes straight
 * to the Headers table through that connection, with nothing cached, so values follow the
 * connection's current transaction. The header descriptors are static and shared by all instances,
 * and each descriptor's default decides which values are stored as rows.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Session;

namespace WelvoTec.Foundation.Data;

public class ProfilerDatabaseHeaders : IProfilerDatabaseHeaders
{
    private readonly IProfilerDatabaseConnection connection;

    public ProfilerDatabaseHeaders(
        IProfilerDatabaseConnection connection)
    {
        // Sets which connection, and so which transaction, all reads and writes below go through.
        this.connection = connection ?? throw new ArgumentNullException(nameof(connection));
    }

    public Guid FormatIdentifier
    {
        get => GetValue(formatIdentifier);
        set => SetValue(formatIdentifier, value);
    }

    public int FormatVersion
    {
        get => GetValue(formatVersion);
        set => SetValue(formatVersion, value);
    }

    private static readonly ProfilerDatabaseHeader<Guid> formatIdentifier =
        new("FormatIdentifier");

    /// <summary>
    /// A file without this row reads version 0, which fails the version check against the library
    /// version.
    /// </summary>
    private static readonly ProfilerDatabaseHeader<int> formatVersion =
        new("FormatVersion", 0);

    public ProfilerSessionOptions? SessionOptions
    {
        get
        {
            // Stored as serialized bytes; a missing row reads as null, and setting null deletes
            // the row.
            var serializedOptions = GetValue(sessionOptions);
            if (serializedOptions is not null)
                return ProfilerSessionOptions.Deserialize(serializedOptions);

            return null;
        }
        set => SetValue(sessionOptions, value?.Serialize());
    }

    private static readonly ProfilerDatabaseHeader<byte[]?> sessionOptions =
        new("SessionOptions");

    public DateTimeOffset? SessionStartTime
    {
        get => GetValue(sessionStartTime);
        set => SetValue(sessionStartTime, value);
    }

    /// <summary>
    /// Nullable headers default to null, so setting null removes the row.
    /// </summary>
    private static readonly ProfilerDatabaseHeader<DateTimeOffset?> sessionStartTime =
        new("SessionStartTime");

    public PreciseTimeSpan? PreciseSessionStartTime
    {
        get => GetValue(preciseSessionStartTime);
        set => SetValue(preciseSessionStartTime, value);
    }

    private static readonly ProfilerDatabaseHeader<PreciseTimeSpan?> preciseSessionStartTime =
        new("PreciseSessionStartTime");

    public PreciseTimeSpan? PreciseSessionStopTime
    {
        get => GetValue(preciseSessionStopTime);
        set => SetValue(preciseSessionStopTime, value);
    }

    private static readonly ProfilerDatabaseHeader<PreciseTimeSpan?> preciseSessionStopTime =
        new("PreciseSessionStopTime");

    public bool BlockingTimeAvailable
    {
        get => GetValue(blockingTimeAvailable);
        set => SetValue(blockingTimeAvailable, value);
    }

    /// <summary>
    /// Defaults to true, so files that never stored this header report blocking time as available.
    /// </summary>
    private static readonly ProfilerDatabaseHeader<bool> blockingTimeAvailable =
        new("BlockingTimeAvailable", defaultValue: true);

    public bool HitCountsAvailable
    {
        get => GetValue(hitCountsAvailable);
        set => SetValue(hitCountsAvailable, value);
    }

    /// <summary>
    /// Defaults to false, so files without this row report hit counts as unavailable.
    /// </summary>
    private static readonly ProfilerDatabaseHeader<bool> hitCountsAvailable =
        new("HitCountsAvailable", defaultValue: false);

    private T GetValue<T>(ProfilerDatabaseHeader<T> header)
    {
        return header.GetValue(connection);
    }

    private void SetValue<T>(ProfilerDatabaseHeader<T> header, T value)
    {
        header.SetValue(connection, value);
    }
}
