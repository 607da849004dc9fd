/*
 * An exception grid tool view model that also exposes its context toolbar.
 */
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Interfaces;

interface IExceptionContextToolViewModel : IExceptionGridToolViewModel
{
    IExceptionContextToolBarViewModel ToolBar { get; }
}
