using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

/// <summary>
///     A call-tree visitor that aggregates call list items.
/// </summary>
internal class CallListAggregator : SignificantCallTreeStatisticVisitor
{
    private readonly ICallTreeExceptionStatisticReader exceptionStatisticReader;
    private readonly ImmutableArray<ICallListItemAggregator> itemAggregators;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CallListAggregator"/> class.
    /// </summary>
    /// <param name="nodeReader">
    ///     The call-tree node reader.
    /// </param>
    /// <param name="statisticReader">
    ///     The call-tree statistic reader.
    /// </param>
    /// <param name="timeRange">
    ///     The time range to consider.
    /// </param>
    /// <param name="significantTime">
    ///     The total significant time.
    /// </param>
    /// <param name="progress">
    ///     The progress reporter.
    /// </param>
    /// <param name="exceptionStatisticReader">
    ///     The call-tree exception statistic reader.
    /// </param>
    /// <param name="itemAggregators">
    ///     The call-tree item aggregators.
    /// </param>
    public CallListAggregator(
        ICallTreeNodeReader nodeReader,
        ICallTreeStatisticReader statisticReader,
        Range<PreciseTimeSpan> timeRange,
        ProfilerTimeSpan significantTime,
        IProgress<double>? progress,
        ICallTreeExceptionStatisticReader exceptionStatisticReader,
        IEnumerable<ICallListItemAggregator> itemAggregators)
        : base(
            nodeReader,
            statisticReader,
            timeRange,
            significantTime,
            progress)
    {
        ArgumentNullException.ThrowIfNull(itemAggregators);

        this.exceptionStatisticReader = exceptionStatisticReader
            ?? throw new ArgumentNullException(nameof(exceptionStatisticReader));

        // The aggregators are copied once. They all receive the same enter and leave calls in the
        // same order for each node.
        this.itemAggregators = ImmutableArray.ToImmutableArray(itemAggregators);
    }

    #region SignificantCallTreeStatisticVisitor members

    /// <summary>
    ///     Visits the specified node and its descendants.
    /// </summary>
    /// <param name="node">
    ///     The node to start with.
    /// </param>
    /// <param name="statistic">
    ///     The statistic created by prior visits.
    /// </param>
    /// <param name="cancellationToken">
    ///     The cancellation token.
    /// </param>
    /// <returns>
    ///     The sequence of recursivity spans encountered during the visit.
    /// </returns>
    protected override IEnumerable<RecursiveCall> VisitSignificant(
        CallTreeNodeRow node,
        CallTreeStatisticSpan statistic,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(node);
        ArgumentNullException.ThrowIfNull(statistic);

        cancellationToken.ThrowIfCancellationRequested();

        // Child time and throw count are read once per node and shared by all aggregators.
        var elapsedChildTime = StatisticReader.GetElapsedChildTime(node.Id, TimeRange);
        var exceptionThrowCount = exceptionStatisticReader.GetNodeThrowCount(
            node.Id,
            TimeRange);

        // Enter the call list item.
        foreach (var itemAggregator in itemAggregators)
        {
            itemAggregator.EnterCallTreeNode(
                node,
                statistic,
                elapsedChildTime,
                exceptionThrowCount);
        }

        // Leave runs in finally, so the aggregators' enter and leave stay paired when the visit is
        // cancelled, throws, or its enumeration is disposed early. Because this is an iterator,
        // enter happens only on the first MoveNext.
        try
        {
            // Visit the node and its children.
            var recursiveCalls = base.VisitSignificant(node, statistic, cancellationToken);

            // The base recursive calls are passed through lazily, so the child visits happen while
            // this node is still entered.
            foreach (var recursiveCall in recursiveCalls)
            {
                yield return recursiveCall;
            }
        }
        finally
        {
            // Leave the call list item.
            foreach (var itemAggregator in itemAggregators)
            {
                itemAggregator.LeaveCallTreeNode();
            }
        }
    }

    #endregion SignificantCallTreeStatisticVisitor members
}
