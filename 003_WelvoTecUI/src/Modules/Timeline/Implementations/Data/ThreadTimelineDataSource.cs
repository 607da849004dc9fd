using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using Nito.AsyncEx;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides a base implementation for timeline data sources that aggregate data based on active threads and session state.
/// </summary>
/// <typeparam name="TData">The type of timeline data produced by this data source.</typeparam>
internal abstract class ThreadTimelineDataSource<TData> : TimelineDataSource<TData>
{
	/// <summary>
	///   When implemented in a derived class, aggregates data for the timeline data source.
	/// </summary>
	/// <param name="context">The timeline aggregation context containing thread filter and previous data information.</param>
	/// <param name="cancellationToken">The cancellation token to cancel the aggregation operation.</param>
	/// <returns>The aggregated data.</returns>
	protected abstract Task<TData> AggregateDataAsync(ThreadTimelineAggregationContext<TData> context, CancellationToken cancellationToken = default);

	/// <summary>
	///   Initializes a new instance of the <see cref="ThreadTimelineDataSource{TData}" /> class.
	/// </summary>
	/// <param name="threadFilter">A source of the thread filter.</param>
	/// <param name="isSessionStarted">A source indicating whether the session is started.</param>
	/// <param name="refreshPeriod">The period in which data is refreshed while the session is started.</param>
	protected ThreadTimelineDataSource(IObservable<IThreadFilter> threadFilter, IObservable<bool> isSessionStarted, TimeSpan refreshPeriod)
	{
		ArgumentNullException.ThrowIfNull(threadFilter);
		ArgumentNullException.ThrowIfNull(isSessionStarted);

		// Repeated equal values would otherwise restart the timer and force extra aggregations.
		threadFilter = threadFilter.DistinctUntilChanged();
		isSessionStarted = isSessionStarted.DistinctUntilChanged();

		// A running session produces an immediate tick and then one per refreshPeriod. A stopped
		// session produces a single request. Switch drops the old timer whenever either input
		// changes.
		Data = threadFilter.CombineLatest(isSessionStarted, (filter, isStarted) => new
		{
			ThreadFilter = filter,
			IsSessionStarted = isStarted
		}).Select(dependencies => dependencies.IsSessionStarted
			? Observable.Timer(TimeSpan.Zero, refreshPeriod, ObservableHelper.CreateCurrentContextScheduler()).Select(n => dependencies)
			: Observable.Return(dependencies)
		).Switch().Scan((AggregationRequest?)null, (previousRequest, dependencies) =>
		{
			// Filters are compared by reference, so an equal but new filter instance still starts
			// over with fresh state.
			bool sameThreadFilter = previousRequest != null && ReferenceEquals(previousRequest.State.ThreadFilter, dependencies.ThreadFilter);

			// A filter change cancels any aggregation still running for the old state, since its
			// result would be discarded.
			if (!sameThreadFilter && previousRequest != null)
				previousRequest.State.Cancel();

			// The same filter reuses the state, so its previous data feeds incremental
			// aggregation.
			AggregationState state = sameThreadFilter && previousRequest != null
				? previousRequest.State
				: new AggregationState(dependencies.ThreadFilter);

			// Only periodic refreshes with an unchanged filter while the session runs may be
			// rendered lazily.
			bool renderImmediately = !sameThreadFilter || !dependencies.IsSessionStarted;

			return new AggregationRequest(state, renderImmediately);
		})
		.Let(CancelOnUnsubscribe)
		.SelectLatest((request, cancellationToken) => ProcessAggregationRequestAsync(request ?? throw new NullReferenceException("Aggregation request is null.")));
	}

	/// <summary>
	///   Cancels the previous aggregation request if it's not reused.
	/// </summary>
	/// <param name="source">The source observable.</param>
	/// <returns>An observable that cancels the previous aggregation request if it's not reused.</returns>
	private static IObservable<AggregationRequest> CancelOnUnsubscribe(IObservable<AggregationRequest> source)
	{
		// Scan alone never cancels the final state, so the last request's state is cancelled when
		// the pipeline is unsubscribed.
		return Observable.Create<AggregationRequest>(observer =>
		{
			AggregationRequest? lastRequest = null;

			IDisposable subscription = source.Do(r => lastRequest = r).Subscribe(observer);

			return () =>
			{
				subscription.Dispose();
				lastRequest?.State.Cancel();
			};
		});
	}

	/// <summary>
	///   Processes an aggregation request while locking its <see cref="AggregationState" />.
	/// </summary>
	/// <param name="request">The aggregation request to process.</param>
	/// <returns>The aggregated data.</returns>
	private async Task<TData> ProcessAggregationRequestAsync(AggregationRequest request)
	{
		AggregationState state = request.State;

		// Serializes aggregations that share one state, so each one sees the data stored by the
		// previous one. Waiting for the lock also ends on cancellation.
		using (await state.Mutex.LockAsync(request.CancellationToken))
		{
			ThreadTimelineAggregationContext<TData> context = new(state.ThreadFilter, state.Data, request.RenderImmediately);

			// Stored under the lock for the next request on this state; the data is left unchanged
			// if aggregation throws.
			state.Data = await AggregateDataAsync(context, request.CancellationToken);

			return state.Data;
		}
	}

	/// <summary>
	///   Gets a source of the most recent data.
	/// </summary>
	public override IObservable<TData> Data { get; }

	/// <summary>
	///   Represents an aggregation request containing the current state and processing parameters.
	/// </summary>
	/// <param name="State">The current aggregation state.</param>
	/// <param name="RenderImmediately">Indicates whether data should be rendered immediately.</param>
	private record AggregationRequest(AggregationState State, bool RenderImmediately)
	{
		/// <summary>
		///   Gets a cancellation token to cancel the aggregation operation.
		/// </summary>
		public CancellationToken CancellationToken => State.CancellationTokenSource.Token;
	}

	/// <summary>
	///   Maintains state for an aggregation operation including synchronization and cancellation resources.
	/// </summary>
	/// <param name="ThreadFilter">The filter used to determine which threads should be included in the aggregation.</param>
	private record AggregationState(IThreadFilter ThreadFilter)
	{
		/// <summary>
		///   Gets a mutex for serializing aggregation operations.
		/// </summary>
		public Nito.AsyncEx.AsyncLock Mutex { get; } = new();

		/// <summary>
		///   Gets a cancellation token source for cancelling aggregation operations.
		/// </summary>
		public CancellationTokenSource CancellationTokenSource { get; } = new();

		/// <summary>
		///   Gets or sets the aggregation data.
		/// </summary>
		public TData? Data { get; set; }

		/// <summary>
		///   Cancels an aggregation operation.
		/// </summary>
		public void Cancel()
		{
			// The source is never reset, so a cancelled state stays cancelled and a changed filter
			// always creates a new one.
			CancellationTokenSource.Cancel();
		}
	}
}
