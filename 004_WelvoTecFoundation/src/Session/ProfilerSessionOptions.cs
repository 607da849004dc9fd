using System.Collections.ObjectModel;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.Foundation.Session.Serialization;
using WelvoTec.Foundation.Trigger;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Specifies options that customize a profiler session.
/// </summary>
public abstract class ProfilerSessionOptions
{
    /// <summary>
    /// Initializes the session options.
    /// </summary>
    protected ProfilerSessionOptions()
    {
        // These defaults apply only to newly created options; deserialized options take every
        // value from the message instead.
        ProfilingMode = ProfilingMode.Tracing;
        ProfiledMethods = MethodFilter.All;
        ProfilingLevel = ProfilingLevel.Line;
        ProfilingFlags = ProfilingFlags.None;
        SnapshotInterval = PreciseTimeSpan.FromSeconds(1);
        DetachTimeout = TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// Initializes the session options from a message.
    /// </summary>
    /// <param name="message">The message to read the options from.</param>
    private protected ProfilerSessionOptions(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        // Enum values are cast directly from the message with no range check, so unknown numbers
        // carry over unchanged.
        ProfilingMode = (ProfilingMode)message.ProfilingMode;
        ProfiledMethods = (MethodFilter)message.ProfiledMethods;
        ProfilingLevel = (ProfilingLevel)message.ProfilingLevel;
        ProfilingFlags = (ProfilingFlags)message.ProfilingFlags;
        // The snapshot interval is stored as raw ticks, so it round-trips exactly, for example 1
        // second stays 1 second.
        SnapshotInterval = new PreciseTimeSpan(message.SnapshotInterval);

        foreach (Filtering.Serialization.ProfilingFilterMessage filter in message.ProfilingFilters)
        {
            ProfilingFilters.Add(filter.ToFilter());
        }

        foreach (string directory in message.SymbolSearchDirectories)
        {
            SymbolSearchDirectories.Add(directory);
        }

        // A missing duration in the message means an infinite timeout, which matches DetachTimeout
        // being null.
        DetachTimeout = message.DetachTimeout?.ToTimeSpan();
    }

    /// <summary>
    /// Gets or sets the profiling mode (tracing or sampling).
    /// </summary>
    /// <value>The default mode is <see cref="Session.ProfilingMode.Tracing"/>.</value>
    public ProfilingMode ProfilingMode { get; set; }

    /// <summary>
    /// Gets or sets a filter that specifies which methods will be profiled.
    /// </summary>
    /// <value>
    /// The default method profiling level is <see cref="Filtering.MethodFilter.All"/>.
    /// </value>
    public MethodFilter ProfiledMethods { get; set; }

    /// <summary>
    /// Gets or sets a filter that specifies the profiling level.
    /// </summary>
    /// <value>
    /// The default profiling level is <see cref="Filtering.ProfilingLevel.Line"/>.
    /// </value>
    public ProfilingLevel ProfilingLevel { get; set; }

    /// <summary>
    /// Gets or sets flags that customize the profiling process.
    /// </summary>
    public ProfilingFlags ProfilingFlags { get; set; }

    /// <summary>
    /// Gets or sets the interval at which snapshots are created.
    /// </summary>
    /// <value>The default interval is 1 second.</value>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <para>The value is negative.</para>
    /// </exception>
    /// <exception cref="ArgumentException">
    /// <para>The value is zero.</para>
    /// </exception>
    public PreciseTimeSpan SnapshotInterval { get; set; }

    /// <summary>
    /// Gets or sets a timeout value that specifies how long to wait for the profiling process to complete when detaching.
    /// </summary>
    /// <value>
    /// A value that specifies the maximum time to wait for the profiling process to complete.
    /// The default value is 30 seconds.
    /// <see langword="null" /> indicates an infinite timeout.
    /// </value>
    public TimeSpan? DetachTimeout { get; set; }

    /// <summary>
    /// Gets the list of filters that specify which profilees and namespaces should be profiled.
    /// </summary>
    public Collection<ProfilingFilter> ProfilingFilters { get; } = [];

    /// <summary>
    /// Gets a sequence of directories in which to search for symbols and PDBs if they are not in their default location.
    /// </summary>
    public Collection<string> SymbolSearchDirectories { get; } = [];

    /// <summary>
    /// Gets a title that can be used to identify the session.
    /// </summary>
    public abstract string Title { get; }

    /// <summary>
    /// Gets or sets the database that contains profiling data.
    /// </summary>
    /// <value>
    /// A database instance, or <see langword="null"/> to store profiling data in a temporary database.
    /// </value>
    public IProfilerDatabase? Database { get; set; }

    /// <summary>
    /// Gets or sets the manager for profile process triggers.
    /// </summary>
    /// <value>
    /// A trigger manager instance, or <see langword="null"/> to automatically create an internal instance.
    /// </value>
    public ITriggerManager? TriggerManager { get; set; }

    /// <summary>
    /// Gets or sets the logger factory.
    /// </summary>
    public ILoggerFactory? LoggerFactory { get; set; }

    /// <summary>
    /// Gets or sets the file path of the native profiler core library (WelvoTecCore.dll).
    /// </summary>
    /// <value>
    /// The file path of the native profiler core library (WelvoTecCore.dll), or <see langword="null"/>
    /// to automatically use the native library next to the current assembly.
    /// This property is still used in .NET Core in order to test the library on all platforms without
    /// storing separate copies on each platform.
    /// </value>
    public string? ProfilerCorePath { get; set; }

    /// <summary>
    /// Converts the object to a serializable message.
    /// </summary>
    /// <returns>The converted message instance.</returns>
    internal ProfilerSessionOptionsMessage ToMessage()
    {
        ProfilerSessionOptionsMessage message = new();
        FillMessage(message);
        return message;
    }

    /// <summary>
    /// Subclasses override this to add their own sub-message and must call the base first so that
    /// the shared fields are filled.
    /// </summary>
    private protected virtual void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        message.ProfilingMode = (Serialization.ProfilingMode)ProfilingMode;
        message.ProfiledMethods = (Filtering.Serialization.MethodFilter)ProfiledMethods;
        message.ProfilingLevel = (Filtering.Serialization.ProfilingLevel)ProfilingLevel;
        // Flags are stored as a plain int, so combined flag values survive the round trip.
        message.ProfilingFlags = (int)ProfilingFlags;
        message.SnapshotInterval = SnapshotInterval.Ticks;
        message.ProfilingFilters.AddRange(ProfilingFilters.Select(f => f.ToMessage()));
        message.SymbolSearchDirectories.AddRange(SymbolSearchDirectories);
        // A null timeout becomes a missing duration, which the message constructor reads back as
        // null.
        message.DetachTimeout = DetachTimeout.ToDuration();
    }

    /// <summary>
    /// Converts the session options to a serialized format.
    /// </summary>
    /// <returns>A byte array containing the serialized data.</returns>
    public byte[] Serialize()
    {
        ProfilerSessionOptionsMessage message = ToMessage();
        // Database, TriggerManager, LoggerFactory and ProfilerCorePath are not written to the
        // message, so they are lost on a round trip.
        return message.ToByteArray();
    }

    /// <summary>
    /// Restores session options from a serialized format.
    /// </summary>
    /// <param name="data">A byte array containing the serialized data.</param>
    /// <returns>A new session options instance.</returns>
    public static ProfilerSessionOptions Deserialize(byte[] data)
    {
        ArgumentNullException.ThrowIfNull(data);

        // ToOptions picks the concrete options type from the message, so the returned instance is
        // a subclass of this type.
        return ProfilerSessionOptionsMessage.Parser.ParseFrom(data).ToOptions();
    }

    /// <summary>
    /// Creates a new session represented by the current options.
    /// </summary>
    public abstract ProfilerSession CreateSession();
}
