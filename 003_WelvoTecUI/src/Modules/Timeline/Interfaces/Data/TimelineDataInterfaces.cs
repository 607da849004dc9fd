/*
 * Declares the contracts through which timeline plots get series data. Factories take a session
 * database plus call tree node, exception or snapshot parameters and return an
 * ITimelineDataSource. Its Data observable pushes ITimelineData values, such as line points or
 * interval values.
 */
namespace WelvoTec.UI.Modules.Timeline.Interfaces.Data;

internal interface ICallTimelineDataSourceFactory
{
    /// <summary>
    /// Node ids come as two separate sequences, non-recursive and recursive, so a caller must place
    /// each node in one of them before calling.
    /// </summary>
    ITimelineDataSource<ILineData> CreateTimeDataSource(Session.Interfaces.ISessionDatabase database, IEnumerable<long> nonRecursiveCallTreeNodeIds, IEnumerable<long> recursiveCallTreeNodeIds, Foundation.Common.ProfilerTimeType timeType, bool withChildren);
}

internal interface IExceptionTimelineDataSourceFactory
{
    /// <summary>
    /// The exception description ids are optional and default to null.
    /// </summary>
    ITimelineDataSource<ILineData> CreateExceptionThrowCountDataSource(Session.Interfaces.ISessionDatabase database, IEnumerable<long> callTreeNodeIds, IEnumerable<long>? exceptionDescriptionIds = null);
}

internal interface IIntervalData : ITimelineData
{
    TimeSpan IntervalLength { get; }
    IReadOnlyList<double> IntervalValues { get; }
}

internal interface ILineData : ITimelineData
{
    IReadOnlyList<OxyPlot.DataPoint> Points { get; }
}

internal interface ISnapshotTimelineDataSourceFactory
{
    ITimelineDataSource<ILineData> CreateElapsedTimeDataSource(Session.Interfaces.ISessionDatabase database, Foundation.Common.ProfilerTimeType timeType, bool profiled);
    ITimelineDataSource<ILineData> CreateExceptionThrowCountDataSource(Session.Interfaces.ISessionDatabase database, bool profiled);
}

internal interface ITimelineData
{
    bool RenderImmediately { get; }
}

/// <summary>
/// T is covariant (out), so an ITimelineDataSource&lt;ILineData&gt; can be assigned where an
/// ITimelineDataSource&lt;ITimelineData&gt; is expected.
/// </summary>
internal interface ITimelineDataSource<out T>
{
    IObservable<T> Data { get; }
}

/// <summary>
/// The explicit values pair each measure as profiled (0 to 2, and 6) and unprofiled (3 to 5, and
/// 7).
/// </summary>
internal enum SnapshotTimelineMetric
{
    ProfiledCpuTime = 0,
    ProfiledBlockingTime = 1,
    ProfiledTotalTime = 2,
    UnprofiledCpuTime = 3,
    UnprofiledBlockingTime = 4,
    UnprofiledTotalTime = 5,
    ProfiledExceptionThrowCount = 6,
    UnprofiledExceptionThrowCount = 7
}
