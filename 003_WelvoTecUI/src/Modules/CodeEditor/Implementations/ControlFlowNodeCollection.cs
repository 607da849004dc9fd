/*
 * Keys control-flow nodes by IL offset, so two nodes with the same offset cannot both be added.
 */
using System.Collections.ObjectModel;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class ControlFlowNodeCollection : KeyedCollection<int, ControlFlowNode>
{
    protected override int GetKeyForItem(ControlFlowNode item)
    {
        return item.Offset;
    }
}
