/*
 * Extends a call grid item with a call tree node id and a way to show that node in the call tree,
 * offered both as a method and as a relay command.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Modules.CallContext.Interfaces;

internal interface ICallContextItem : ICallCallGridItem
{
    long NodeId { get; }

    void ShowInCallTree();

    IRelayCommand ShowInCallTreeCommand { get; }
}
