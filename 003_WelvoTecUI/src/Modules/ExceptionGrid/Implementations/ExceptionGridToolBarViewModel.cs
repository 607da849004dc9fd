/*
 * Gives the exception grid its own toolbar view model type, taking all behavior from the tree list
 * toolbar.
 */
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionGridToolBarViewModel : TreeListToolBarViewModel, IExceptionGridToolBarViewModel
    {
    }
}
