/*
 * Creates line data sources for exception throw counts. Each source refreshes every second, groups
 * values into one-second intervals, and is driven by the current thread filter and the session's
 * started state.
 */
using System.Reactive.Linq;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data.Calls;

internal class ExceptionTimelineDataSourceFactory(IThreadFilterService threadFilterService, ISessionService sessionService) : IExceptionTimelineDataSourceFactory
{
	private readonly IThreadFilterService threadFilterService = threadFilterService ?? throw new ArgumentNullException(nameof(threadFilterService));
	private readonly ISessionService sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
	private readonly TimeSpan refreshPeriod = TimeSpan.FromSeconds(1);
	private readonly TimeSpan intervalLength = TimeSpan.FromSeconds(1);

	public ITimelineDataSource<ILineData> CreateExceptionThrowCountDataSource(ISessionDatabase database, IEnumerable<long> callTreeNodeIds, IEnumerable<long>? exceptionDescriptionIds = null)
	{
		ArgumentNullException.ThrowIfNull(database);
		ArgumentNullException.ThrowIfNull(callTreeNodeIds);

		return new LineDataSource(new ExceptionTimelineDataSource(GetThreadFilter(database), GetIsSessionStarted(), refreshPeriod, intervalLength, callTreeNodeIds, exceptionDescriptionIds));
	}

	private IObservable<IThreadFilter?> GetThreadFilter(ISessionDatabase database)
	{
		return threadFilterService
			.ObserveProperty(s => s.ThreadFilter)
			.Select(filter =>
			{
				// A null filter, or a filter belonging to another database, is passed on as null.
				// The data source then aggregates nothing until a filter for this database is
				// selected.
				if (filter?.Database != database)
				{
					return null;
				}

				return filter;
			});
	}

	private IObservable<bool> GetIsSessionStarted()
	{
		return sessionService.ObserveProperty(s => s.IsStarted);
	}
}
