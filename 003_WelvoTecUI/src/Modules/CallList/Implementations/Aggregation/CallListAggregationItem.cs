using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

/// <summary>
///     An aggregation item for the call list module.
/// </summary>
internal abstract class CallListAggregationItem : ICallListAggregationItem
{
    /// <summary>
    /// Node IDs are kept in visit order and may be appended many times. The read-only wrappers
    /// expose the live lists, not copies.
    /// </summary>
    private readonly List<long> nonRecursiveNodeIds = [];
    private readonly List<long> recursiveNodeIds = [];

    protected CallListAggregationItem()
    {
        NonRecursiveNodeIds = new ReadOnlyCollection<long>(nonRecursiveNodeIds);
        RecursiveNodeIds = new ReadOnlyCollection<long>(recursiveNodeIds);
    }

    #region ICallListAggregationItem members

    /// <summary>
    ///     Gets the total elapsed time excluding the time of the children.
    /// </summary>
    /// <value>
    ///     The total elapsed time excluding the time of the children.
    /// </value>
    public ProfilerTimeSpan TimeWithoutChildren { get; private set; }

    /// <summary>
    ///     Gets the total elapsed time including the time of the children.
    /// </summary>
    /// <value>
    ///     The total elapsed time including the time of the children.
    /// </value>
    public ProfilerTimeSpan TimeWithChildren { get; private set; }

    /// <summary>
    ///     Gets the hit count.
    /// </summary>
    /// <value>
    ///     The hit count.
    /// </value>
    public double HitCount { get; private set; }

    /// <summary>
    ///     Gets the exception throw count.
    /// </summary>
    /// <value>
    ///     The exception throw count.
    /// </value>
    public double ExceptionThrowCount { get; private set; }

    #endregion ICallListAggregationItem members

    #region ICallAggregationItem members

    /// <summary>
    ///     Gets the indices of the aggregated non-recursive nodes.
    /// </summary>
    /// <value>
    ///     The indices of the aggregated non-recursive nodes.
    /// </value>
    public IReadOnlyList<long> NonRecursiveNodeIds { get; }

    /// <summary>
    ///     Gets the indices of the aggregated recursive nodes.
    /// </summary>
    /// <value>
    ///     The indices of the aggregated recursive nodes.
    /// </value>
    public IReadOnlyList<long> RecursiveNodeIds { get; }

    /// <summary>
    ///     Aggregates the specified values.
    /// </summary>
    /// <param name="node">
    ///     The node.
    /// </param>
    /// <param name="statistic">
    ///     The statistic.
    /// </param>
    /// <param name="elapsedChildTime">
    ///     The elapsed child time.
    /// </param>
    /// <param name="exceptionThrowCount">
    ///     The exception throw count.
    /// </param>
    /// <param name="recursive">
    ///     If <see langword="true"/>, the item is recursive; otherwise, it is
    ///     not.
    /// </param>
    public void Aggregate(
        CallTreeNodeRow node,
        CallTreeStatisticSpan statistic,
        ProfilerTimeSpan elapsedChildTime,
        double exceptionThrowCount,
        bool recursive)
    {
        ArgumentNullException.ThrowIfNull(node);
        ArgumentNullException.ThrowIfNull(statistic);

        // Recursive nodes are nested inside an already counted call of the same item. Adding their
        // time with children again would count it twice, so only non-recursive nodes add to it.
        if (recursive)
        {
            recursiveNodeIds.Add(node.Id);
        }
        else
        {
            TimeWithChildren += statistic.ElapsedTime;
            nonRecursiveNodeIds.Add(node.Id);
        }

        // Own time, hits and exceptions are added for every node, recursive or not. Example:
        // elapsed 10 with child time 7 adds 3.
        TimeWithoutChildren += statistic.ElapsedTime - elapsedChildTime;
        HitCount += statistic.HitCount;
        ExceptionThrowCount += exceptionThrowCount;
    }

    /// <summary>
    ///     Fills the specified call list item.
    /// </summary>
    /// <param name="item">
    ///     The call list item.
    /// </param>
    public virtual void FillGridItem(CallGridItem item)
    {
        ArgumentNullException.ThrowIfNull(item);

        item.TimeWithoutChildren = TimeWithoutChildren;
        item.TimeWithChildren = TimeWithChildren;
        item.HitCount = HitCount;
        item.ExceptionThrowCount = ExceptionThrowCount;

        // The lists are cleared first, so filling the same grid item again replaces its IDs
        // instead of appending duplicates.
        item.NonRecursiveNodeIds.Clear();
        item.NonRecursiveNodeIds.AddRange(NonRecursiveNodeIds);
        item.RecursiveNodeIds.Clear();
        item.RecursiveNodeIds.AddRange(RecursiveNodeIds);
    }

    #endregion ICallAggregationItem members
}
