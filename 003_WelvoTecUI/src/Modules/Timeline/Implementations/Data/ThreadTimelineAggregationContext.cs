using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides context for timeline aggregation operations, including thread filtering and previous data.
/// </summary>
/// <typeparam name="TData">The type of timeline data being aggregated.</typeparam>
internal class ThreadTimelineAggregationContext<TData>
{
	/// <summary>
	///   Initializes a new instance of the <see cref="ThreadTimelineAggregationContext{TData}" /> class.
	/// </summary>
	/// <param name="threadFilter">The filter used to determine which threads should be included in the aggregation.</param>
	/// <param name="previousData">The previous aggregated data, which may be used for incremental updates.</param>
	/// <param name="renderImmediately">Indicates whether data should be rendered immediately.</param>
	public ThreadTimelineAggregationContext(IThreadFilter threadFilter, TData previousData, bool renderImmediately)
	{
		// No null checks here; the values come straight from AggregationState and
		// AggregationRequest.
		ThreadFilter = threadFilter;
		// This is null or default on the first aggregation for a new thread filter, before any
		// result has been stored.
		PreviousData = previousData;
		// True on a filter change or while no session runs; false on periodic refreshes.
		RenderImmediately = renderImmediately;
	}

	/// <summary>
	///   Gets the filter used to determine which threads should be included in the aggregation.
	/// </summary>
	public IThreadFilter ThreadFilter { get; }

	/// <summary>
	///   Gets the previous aggregated data, which may be used for incremental updates.
	/// </summary>
	public TData PreviousData { get; }

	/// <summary>
	///   Gets a value indicating whether data should be rendered immediately.
	/// </summary>
	public bool RenderImmediately { get; }
}
