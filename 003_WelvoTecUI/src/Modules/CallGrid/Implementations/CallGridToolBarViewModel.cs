/*
 * Adds no members of its own; reuses the tree-list toolbar behavior under the call-grid interface.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

class CallGridToolBarViewModel : TreeListToolBarViewModel, ICallGridToolBarViewModel
{
}
