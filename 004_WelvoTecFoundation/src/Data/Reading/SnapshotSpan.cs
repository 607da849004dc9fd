using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a span of call tree node statistics from an <see cref="ISnapshotStatisticReader"/>.
/// </summary>
public class SnapshotSpan
{
    /// <summary>
    /// Gets the profiled time of all snapshots.
    /// </summary>
    /// <value>A <see cref="ProfilerTimeSpan"/> value.</value>
    public ProfilerTimeSpan ProfiledTime { get; }

    /// <summary>
    /// Gets the unprofiled time of all snapshots.
    /// </summary>
    /// <value>A <see cref="ProfilerTimeSpan"/> value.</value>
    public ProfilerTimeSpan UnprofiledTime { get; }

    /// <summary>
    /// Gets the profiled exception count of all snapshots.
    /// </summary>
    /// <value>A <see cref="double"/> value.</value>
    public double ProfiledExceptionThrowCount { get; }

    /// <summary>
    /// Gets the unprofiled exception count of all snapshots.
    /// </summary>
    /// <value>A <see cref="double"/> value.</value>
    public double UnprofiledExceptionThrowCount { get; }

    /// <summary>
    /// Initializes a new <see cref="SnapshotSpan"/> instance.
    /// </summary>
    public SnapshotSpan(ProfilerTimeSpan profiledTime, ProfilerTimeSpan unprofiledTime, double profiledExceptionThrowCount, double unprofiledExceptionThrowCount)
    {
        // Values are stored as given; profiled and unprofiled parts are kept separate for the
        // caller to combine.
        ProfiledTime = profiledTime;
        UnprofiledTime = unprofiledTime;
        ProfiledExceptionThrowCount = profiledExceptionThrowCount;
        UnprofiledExceptionThrowCount = unprofiledExceptionThrowCount;
    }
}
