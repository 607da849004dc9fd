/*
 * A row in the exception-context list that stands for one call tree node where the chosen
 * exception was thrown. Its default action sends a message asking the call tree to show that node.
 */
using System.Windows.Input;
using WelvoTec.UI.Modules.CallTree.Messages;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal partial class ExceptionContextItem : SingleExceptionGridItem, IExceptionContextItem
{
    public ExceptionContextItem(IExceptionGridTree tree, long nodeId)
        : base(tree)
    {
        // The node id is also added to the base NodeIds collection, so base grid logic that works
        // from node ids includes this node.
        NodeId = nodeId;
        NodeIds.Add(nodeId);
    }

    public long NodeId { get; }

    /// <summary>
    /// The CommunityToolkit generator produces ShowInCallTreeCommand from this method. The menu
    /// provider, the toolbar and DefaultActionCommand all use that command.
    /// </summary>
    [RelayCommand]
    public void ShowInCallTree()
    {
        Tree.Messenger.Send(new ShowCallTreeNodeMessage(Tree.Database, NodeId));
    }

    public override ICommand DefaultActionCommand => ShowInCallTreeCommand;
}
