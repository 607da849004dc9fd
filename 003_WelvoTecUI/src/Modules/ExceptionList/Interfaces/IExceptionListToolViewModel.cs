/*
 * An exception grid tool view model that also exposes its list toolbar.
 */
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Interfaces;

interface IExceptionListToolViewModel : IExceptionGridToolViewModel
{
    IExceptionListToolBarViewModel ToolBar { get; }
}
