/*
 * Visits significant call-tree statistics like its base class and also records the largest item
 * time and hit count, which the call grid uses as column maximums. The maximums are reset at the
 * start of every visit, so a new pass over a different time range does not keep earlier peaks. The
 * root node, which holds unprofiled time, is still passed on to the base visit.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CallGrid.Implementations;

namespace WelvoTec.UI.Modules.CallTree.Implementations;

internal class CallTreeAggregator : SignificantCallTreeStatisticVisitor
{
    public CallTreeAggregator(
        ICallTreeNodeReader nodeReader,
        ICallTreeStatisticReader statisticReader,
        Range<PreciseTimeSpan> timeRange,
        ProfilerTimeSpan significantTime,
        IProgress<double>? progress)
        : base(nodeReader, statisticReader, timeRange, significantTime, progress)
    {
    }

    public CallGridMaximums Maximums { get; } = new CallGridMaximums();

    protected override void BeginVisit(CancellationToken cancellationToken)
    {
        base.BeginVisit(cancellationToken);

        // Cleared after the base setup, so only rows from this pass count toward the maximums.
        Maximums.Reset();
    }

    protected override IEnumerable<RecursiveCall> VisitSignificant(
        CallTreeNodeRow node,
        CallTreeStatisticSpan statistic,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(node);
        ArgumentNullException.ThrowIfNull(statistic);

        // The root node (unprofiled time) still passes to the base visit but do not raise the column maximums.
        if (node.CallType != CallType.Root)
        {
            Maximums.AddItemTime(statistic.ElapsedTime);
            Maximums.AddItemHitCount(statistic.HitCount);
        }

        // Returns the base result unchanged; the maximums are only a side effect.
        return base.VisitSignificant(node, statistic, cancellationToken);
    }
}
