/*
 * Creates call timeline line sources for one session database, feeding the shared thread filter
 * and the session-started state into each CallTimelineDataSource and wrapping it in a
 * LineDataSource. Refresh period and interval length are both fixed at one second.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Calls;

internal class CallTimelineDataSourceFactory : ICallTimelineDataSourceFactory
{
    readonly IThreadFilterService threadFilterService;
    readonly ISessionService sessionService;

    readonly TimeSpan refreshPeriod = TimeSpan.FromSeconds (1);
    readonly TimeSpan intervalLength = TimeSpan.FromSeconds (1);

    public CallTimelineDataSourceFactory (IThreadFilterService threadFilterService, ISessionService sessionService)
    {
        this.threadFilterService = threadFilterService ?? throw new ArgumentNullException (nameof (threadFilterService));
        this.sessionService = sessionService ?? throw new ArgumentNullException (nameof (sessionService));
    }

    public ITimelineDataSource<ILineData> CreateTimeDataSource (ISessionDatabase database, IEnumerable<long> nonRecursiveCallTreeNodeIds, IEnumerable<long> recursiveCallTreeNodeIds, ProfilerTimeType timeType, bool withChildren)
    {
        ArgumentNullException.ThrowIfNull(database);
        ArgumentNullException.ThrowIfNull(nonRecursiveCallTreeNodeIds);
        ArgumentNullException.ThrowIfNull(recursiveCallTreeNodeIds);

        // The ID sequences are checked here and again in the data source constructor, which
        // materializes them into one immutable array.
        return new LineDataSource (new CallTimelineDataSource (GetThreadFilter (database), GetIsSessionStarted (),
            refreshPeriod, intervalLength, nonRecursiveCallTreeNodeIds, recursiveCallTreeNodeIds, timeType, withChildren));
    }

    /// <summary>
    /// A filter that belongs to a different database is mapped to null, so a source made for this
    /// database never sees another database's filter.
    /// </summary>
    IObservable<IThreadFilter?> GetThreadFilter (ISessionDatabase database) => threadFilterService.ObserveProperty (s => s.ThreadFilter)
        .Select (filter => filter?.Database == database ? filter : null);

    /// <summary>
    /// Emits the session service's IsStarted value as it changes, for the base data source.
    /// </summary>
    IObservable<bool> GetIsSessionStarted () => sessionService.ObserveProperty (s => s.IsStarted);
}
