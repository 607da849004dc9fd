/*
 * Adds a relay command for showing a call in the call tree to the shared call grid toolbar.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Modules.CallContext.Interfaces;

internal interface ICallContextToolBarViewModel : ICallGridToolBarViewModel
{
    IRelayCommand ShowInCallTreeCommand { get; }
}
