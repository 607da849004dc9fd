/*
 * A call grid row for one call tree node. Its default action sends a ShowCallTreeNodeMessage
 * through the tree's messenger so that listeners can reveal that node.
 */
using System.Windows.Input;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Messages;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal partial class CallContextItem : CallCallGridItem, ICallContextItem
{
    public CallContextItem(ICallGridTree tree, long nodeId)
        : base(tree)
    {
        NodeId = nodeId;
        // Seeds NonRecursiveNodeIds with this row's own node id.
        NonRecursiveNodeIds.Add(nodeId);
    }

    #region CallCallGridItem Members
    public long NodeId { get; }
    #endregion

    [RelayCommand]
    public void ShowInCallTree()
    {
        Tree.Messenger.Send(new ShowCallTreeNodeMessage(Tree.Database, NodeId));
    }

    /// <summary>
    /// ShowInCallTreeCommand is generated from ShowInCallTree by the RelayCommand attribute.
    /// </summary>
    public override ICommand? DefaultActionCommand => ShowInCallTreeCommand;
}
