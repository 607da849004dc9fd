/*
 * Header values stored with a profiler database: a format identifier and version, the session
 * options, and the session start as wall-clock and precise time. They also hold the precise stop
 * time and flags telling whether blocking time and hit counts were recorded.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Session;

namespace WelvoTec.Foundation.Data;

public interface IProfilerDatabaseHeaders
{
    Guid FormatIdentifier { get; set; }

    int FormatVersion { get; set; }

    ProfilerSessionOptions SessionOptions { get; set; }

    DateTimeOffset? SessionStartTime { get; set; }

    PreciseTimeSpan? PreciseSessionStartTime { get; set; }

    PreciseTimeSpan? PreciseSessionStopTime { get; set; }

    bool BlockingTimeAvailable { get; set; }

    bool HitCountsAvailable { get; set; }
}
