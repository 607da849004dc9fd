/*
 * Hosts an exception grid as a docking tool window that owns the grid view model it is given,
 * clearing the grid's tree on close and disposing the grid on dispose.
 */
using System;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionGridToolViewModel : ToolViewModel, IExceptionGridToolViewModel
    {
        public ExceptionGridToolViewModel(IExceptionGridViewModel exceptionGrid)
        {
            ExceptionGrid = exceptionGrid ?? throw new ArgumentNullException(nameof(exceptionGrid));
        }

        public IExceptionGridViewModel ExceptionGrid { get; }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The grid is disposed only on explicit disposal, not during finalization.
                ExceptionGrid.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            // Runs after the base close logic and drops the tree references, while the grid object
            // itself stays alive until Dispose.
            ExceptionGrid.TreeSource = null;
            ExceptionGrid.Tree = null;
        }
    }
}
