/*
 * Creates line-chart data sources for snapshot CPU, blocking, total time and exception-count
 * metrics. Each public method turns its arguments into one SnapshotTimelineMetric. It then builds
 * a SnapshotTimelineDataSource that watches the thread filter and session state and wraps it in a
 * LineDataSource.
 */
using System.Reactive.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Snapshots;

internal class SnapshotTimelineDataSourceFactory : ISnapshotTimelineDataSourceFactory {
    private readonly IThreadFilterService threadFilterService;
    private readonly ISessionService sessionService;
    /// <summary>
    /// Both refresh period and interval length are fixed at one second for every source this
    /// factory makes.
    /// </summary>
    private readonly TimeSpan refreshPeriod = TimeSpan.FromSeconds(1);
    private readonly TimeSpan intervalLength = TimeSpan.FromSeconds(1);

    public SnapshotTimelineDataSourceFactory(IThreadFilterService threadFilterService, ISessionService sessionService) {
        this.threadFilterService = threadFilterService ?? throw new ArgumentNullException(nameof(threadFilterService));
        this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
    }

    public ITimelineDataSource<ILineData> CreateElapsedTimeDataSource(ISessionDatabase database, ProfilerTimeType timeType, bool profiled) {
        ArgumentNullException.ThrowIfNull(database);

        SnapshotTimelineMetric metric;
        // The profiled flag chooses between the profiled and unprofiled variant of each time type,
        // and any other time type throws NotImplementedException.
        switch (timeType) {
            case ProfilerTimeType.Total: metric = profiled ? SnapshotTimelineMetric.ProfiledTotalTime : SnapshotTimelineMetric.UnprofiledTotalTime; break;
            case ProfilerTimeType.Cpu: metric = profiled ? SnapshotTimelineMetric.ProfiledCpuTime : SnapshotTimelineMetric.UnprofiledCpuTime; break;
            case ProfilerTimeType.Blocking: metric = profiled ? SnapshotTimelineMetric.ProfiledBlockingTime : SnapshotTimelineMetric.UnprofiledBlockingTime; break;
            default: throw new NotImplementedException();
        }
        return CreateDataSource(database, metric);
    }

    public ITimelineDataSource<ILineData> CreateExceptionThrowCountDataSource(ISessionDatabase database, bool profiled) {
        ArgumentNullException.ThrowIfNull(database);

        var metric = profiled ? SnapshotTimelineMetric.ProfiledExceptionThrowCount : SnapshotTimelineMetric.UnprofiledExceptionThrowCount;
        return CreateDataSource(database, metric);
    }

    private ITimelineDataSource<ILineData> CreateDataSource(ISessionDatabase database, SnapshotTimelineMetric metric) {
        // A filter that belongs to a different database is mapped to null, so the source
        // aggregates nothing new until a filter for its own database is selected.
        var threadFilter = threadFilterService
            .ObserveProperty(s => s.ThreadFilter)
            .Select(filter => filter?.Database == database ? filter : null);

        // Session start state is passed through so the base source can tie refreshing to it.
        var isSessionStarted = sessionService.ObserveProperty(s => s.IsStarted);

        var snapshotTimelineDataSource = new SnapshotTimelineDataSource(threadFilter, isSessionStarted, this.refreshPeriod, this.intervalLength, metric);

        return new LineDataSource(snapshotTimelineDataSource);
    }
}
