/*
 * Pairs the call grid tool view model with the call context toolbar.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallContext.Interfaces;

internal interface ICallContextToolViewModel : ICallGridToolViewModel
{
    ICallContextToolBarViewModel ToolBar { get; }
}
