/*
 * Outcome of one call list aggregation: the data state it belongs to, the total time, an optional
 * highest snapshot id, and the per-type and per-call items.
 */
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.Foundation.Common;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

internal interface ICallListAggregationResult
{
    IDataState DataState { get; }

    ProfilerTimeSpan TotalTime { get; }

    long? MaxSnapshotId { get; }

    IReadOnlyList<ITypeAggregationItem> Types { get; }

    IReadOnlyList<ICallAggregationItem> Calls { get; }
}
