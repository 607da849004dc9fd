/*
 * A directed edge between two control-flow nodes, carrying the IL statistic span that produced it.
 */
using WelvoTec.Foundation.Data.Reading;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class ControlFlowEdge
{
    public ControlFlowEdge(ControlFlowNode source, ControlFlowNode target, ILStatisticSpan targetStatistic)
    {
        Source = source ?? throw new ArgumentNullException(nameof(source));
        Target = target ?? throw new ArgumentNullException(nameof(target));
        TargetStatistic = targetStatistic ?? throw new ArgumentNullException(nameof(targetStatistic));
    }

    public ControlFlowNode Source { get; }

    public ControlFlowNode Target { get; }

    public ILStatisticSpan TargetStatistic { get; }

    /// <summary>
    /// An edge into Exit (offset −1) is never a back branch. An edge from Entry (−1) to offset 0 is
    /// not one either, because 0 ≤ −1 is false.
    /// </summary>
    public bool IsBackBranch => Target.HasOffset && Target.Offset <= Source.Offset;
}
