/*
 * View model for the exception-context document window. It pairs the exception grid with its
 * toolbar and links the two.
 */
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal class ExceptionContextToolViewModel : ExceptionGridToolViewModel, IExceptionContextToolViewModel
{
    public ExceptionContextToolViewModel(IExceptionContextToolBarViewModel toolBar, IExceptionGridViewModel exceptionGrid)
        : base(exceptionGrid)
    {
        ToolBar = toolBar ?? throw new ArgumentNullException(nameof(toolBar));
        // The toolbar is pointed at the same grid, so its selection-based commands act on this
        // grid's rows.
        toolBar.TreeList = exceptionGrid;
    }

    public IExceptionContextToolBarViewModel ToolBar { get; }

    protected override void Dispose(bool disposing)
    {
        // The toolbar is disposed only on an explicit Dispose, before the base class releases the
        // grid.
        if (disposing)
            ToolBar.Dispose();

        base.Dispose(disposing);
    }
}
