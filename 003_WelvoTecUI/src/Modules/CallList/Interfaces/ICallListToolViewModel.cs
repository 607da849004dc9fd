/*
 * Call grid tool view model that adds the call list toolbar.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Interfaces;

internal interface ICallListToolViewModel : ICallGridToolViewModel
{
    ICallListToolBarViewModel ToolBar { get; }
}
