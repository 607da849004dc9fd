/*
 * Accumulates figures for one call list entry: times with and without children, hit and exception
 * counts, and the non-recursive node ids seen. Aggregate folds one call tree node and its
 * statistic span into these totals, and its recursive flag marks recursive visits. FillGridItem
 * copies the totals onto a CallGridItem.
 */
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

internal interface ICallListAggregationItem
{
    ProfilerTimeSpan TimeWithoutChildren { get; }

    ProfilerTimeSpan TimeWithChildren { get; }

    double HitCount { get; }

    double ExceptionThrowCount { get; }

    IReadOnlyList<long> NonRecursiveNodeIds { get; }

    void Aggregate(
        CallTreeNodeRow node,
        CallTreeStatisticSpan statistic,
        ProfilerTimeSpan elapsedChildTime,
        double exceptionThrowCount,
        bool recursive);

    void FillGridItem(CallGridItem item);
}
