/*
 * A control-flow graph vertex for one IL offset. It holds the statistic builders of its sequence
 * and line, which may be null, and its incoming and outgoing edges.
 */
using System.Collections.ObjectModel;

using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class ControlFlowNode
{
    public Collection<ControlFlowEdge> IncomingEdges { get; } = new Collection<ControlFlowEdge>();

    public Collection<ControlFlowEdge> OutgoingEdges { get; } = new Collection<ControlFlowEdge>();

    public ControlFlowNode(int offset, ICodeLineMethodStatisticBuilder lineStatistic, ICodeSequenceStatisticBuilder sequenceStatistic)
    {
        Offset = offset;
        LineStatistic = lineStatistic;
        SequenceStatistic = sequenceStatistic;
    }

    public int Offset { get; }

    public ICodeLineMethodStatisticBuilder LineStatistic { get; }

    public ICodeSequenceStatisticBuilder SequenceStatistic { get; }

    /// <summary>
    /// Entry and Exit are created with offset −1, so they report no offset.
    /// </summary>
    public bool HasOffset => Offset >= 0;

    /// <summary>
    /// Null for nodes without a sequence builder, such as Entry and Exit.
    /// </summary>
    public ICodeSequence Sequence => SequenceStatistic?.Sequence;

    /// <summary>
    /// Records the edge on both ends so the graph can be walked forwards or backwards. No check is
    /// made for an existing edge between the same nodes.
    /// </summary>
    public ControlFlowEdge ConnectTo(ControlFlowNode target, ILStatisticSpan targetStatistic)
    {
        ArgumentNullException.ThrowIfNull(target);
        ArgumentNullException.ThrowIfNull(targetStatistic);

        ControlFlowEdge edge = new ControlFlowEdge(this, target, targetStatistic);
        OutgoingEdges.Add(edge);
        target.IncomingEdges.Add(edge);

        return edge;
    }
}
