/*
 * Turns one method's IL statistic spans into a control-flow graph. A first pass creates one node
 * per distinct offset other than −1, each bound to its sequence builder and, when the document has
 * one, its line-method builder. A second pass adds one edge per span, from the node of
 * PreviousOffset to the node of Offset. Offset −1 maps to the shared Entry node as a source and to
 * Exit as a target. Entry and Exit are never placed in Nodes.
 */
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class ControlFlowGraph
{
    public ControlFlowNode Entry { get; } = new ControlFlowNode(-1, null, null);

    public ControlFlowNode Exit { get; } = new ControlFlowNode(-1, null, null);

    public ControlFlowNodeCollection Nodes { get; } = new ControlFlowNodeCollection();

    public ControlFlowGraph(ICodeDocumentStatisticBuilder documentStatisticBuilder, ICodeMethodStatisticBuilder methodStatisticBuilder, IEnumerable<ILStatisticSpan> ilStatistics)
    {
        ArgumentNullException.ThrowIfNull(documentStatisticBuilder);
        ArgumentNullException.ThrowIfNull(methodStatisticBuilder);
        ArgumentNullException.ThrowIfNull(ilStatistics);

        // Materialized because CreateNodes walks the spans twice.
        CreateNodes(documentStatisticBuilder, methodStatisticBuilder, ilStatistics.ToList());
    }

    private void CreateNodes(ICodeDocumentStatisticBuilder documentStatisticBuilder, ICodeMethodStatisticBuilder methodStatisticBuilder, IEnumerable<ILStatisticSpan> ilStatistics)
    {
        foreach (ILStatisticSpan ilStatistic in ilStatistics)
        {
            int offset = ilStatistic.Offset;

            // Repeated offsets are skipped because the keyed collection throws when the same key
            // is added twice.
            if (offset == -1 || Nodes.Contains(offset))
            {
                continue;
            }

            ICodeSequenceStatisticBuilder sequenceStatisticBuilder = methodStatisticBuilder.GetSequenceStatisticBuilder(offset);
            ICodeSequence sequence = sequenceStatisticBuilder.Sequence;

            if (!documentStatisticBuilder.TryGetLineMethodStatisticBuilder(methodStatisticBuilder.ProfiledMethod,
                                                                           sequence,
                                                                           out ICodeLineMethodStatisticBuilder? lineSequenceStatisticBuilder))
            {
                // Cleared explicitly so the node carries a null line statistic when the sequence
                // has no line in the document.
                lineSequenceStatisticBuilder = null;
            }

            Nodes.Add(new ControlFlowNode(offset, lineSequenceStatisticBuilder, sequenceStatisticBuilder));
        }

        foreach (ILStatisticSpan ilStatistic in ilStatistics)
        {
            // Every PreviousOffset other than −1 must also appear as some span's Offset; otherwise
            // the keyed indexer throws KeyNotFoundException. Repeated spans between the same
            // offsets create parallel edges.
            ControlFlowNode source = ilStatistic.PreviousOffset == -1 ? Entry : Nodes[ilStatistic.PreviousOffset];
            ControlFlowNode target = ilStatistic.Offset == -1 ? Exit : Nodes[ilStatistic.Offset];
            source.ConnectTo(target, ilStatistic);
        }
    }
}
