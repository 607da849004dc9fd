/*
 * Pairs an exception grid with its toolbar. The constructor attaches the grid as the toolbar's
 * tree list, so the toolbar's search filter lands on this grid. Disposing the tool also disposes
 * the toolbar.
 */
using ActiproSoftware.Windows.Controls.Docking;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Implementations
{
    internal partial class ExceptionListToolViewModel : ExceptionGridToolViewModel, IExceptionListToolViewModel
    {
        public ExceptionListToolViewModel(IExceptionListToolBarViewModel toolBar, IExceptionGridViewModel exceptionGrid) : base(exceptionGrid)
        {
            ToolBar = toolBar ?? throw new ArgumentNullException(nameof(toolBar));
            toolBar.TreeList = exceptionGrid;
        }

        public IExceptionListToolBarViewModel ToolBar { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ToolBar.Dispose();

            base.Dispose(disposing);
        }
    }
}
