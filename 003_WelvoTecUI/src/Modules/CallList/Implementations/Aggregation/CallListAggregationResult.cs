using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

/// <summary>
///     A result from a call list aggregation.
/// </summary>
internal class CallListAggregationResult : ICallListAggregationResult
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="CallListAggregationResult"/> class.
    /// </summary>
    /// <param name="dataState">
    ///     The data state.
    /// </param>
    /// <param name="totalTime">
    ///     The total time.
    /// </param>
    /// <param name="maxSnapshotId">
    ///     The ID of the highest snapshot included in the data.
    /// </param>
    /// <param name="types">
    ///     The type aggregation items.
    /// </param>
    /// <param name="calls">
    ///     The call aggregation items.
    /// </param>
    public CallListAggregationResult(
        IDataState? dataState,
        ProfilerTimeSpan totalTime,
        long? maxSnapshotId,
        IEnumerable<ITypeAggregationItem> types,
        IEnumerable<ICallAggregationItem> calls)
    {
        // The sequences are copied into immutable arrays, so later changes to the source
        // collections do not affect the result.
        ArgumentNullException.ThrowIfNull(types);
        ArgumentNullException.ThrowIfNull(calls);

        // The data state is declared nullable but required here. The source returns null before
        // reaching this point when there is no state.
        DataState = dataState ?? throw new ArgumentNullException(nameof(dataState));
        TotalTime = totalTime;
        MaxSnapshotId = maxSnapshotId;
        Types = ImmutableArray.ToImmutableArray(types);
        Calls = ImmutableArray.ToImmutableArray(calls);
    }

    #region ICallListAggregationResult members

    /// <summary>
    ///     Gets the data state for which the result was created.
    /// </summary>
    /// <value>
    ///     The data state for which the result was created.
    /// </value>
    public IDataState DataState { get; }

    /// <summary>
    ///     Gets the total time of the result.
    /// </summary>
    /// <value>
    ///     The total time of the result.
    /// </value>
    public ProfilerTimeSpan TotalTime { get; }

    /// <summary>
    ///     Gets the ID of the highest snapshot included in the data.
    /// </summary>
    /// <value>
    ///     The ID of the highest snapshot included in the data.
    /// </value>
    public long? MaxSnapshotId { get; }

    /// <summary>
    ///     Gets the aggregated types.
    /// </summary>
    /// <value>
    ///     The aggregated types.
    /// </value>
    public IReadOnlyList<ITypeAggregationItem> Types { get; }

    /// <summary>
    ///     Gets the aggregated calls.
    /// </summary>
    /// <value>
    ///     The aggregated calls.
    /// </value>
    public IReadOnlyList<ICallAggregationItem> Calls { get; }

    #endregion ICallListAggregationResult members
}
