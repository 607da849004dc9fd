/*
 * Pairs a call-list toolbar with its call grid as one tool window. It wires the toolbar to filter
 * and feed that grid, and it disposes the toolbar together with the window.
 */
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;

namespace WelvoTec.UI.Modules.CallList.Implementations;

internal class CallListToolViewModel : CallGridToolViewModel, ICallListToolViewModel
{
    #region Construction/Disposal

    public CallListToolViewModel(ICallListToolBarViewModel toolBar, ICallGridViewModel callGrid) : base(callGrid)
    {
        ToolBar = toolBar ?? throw new ArgumentNullException(nameof(toolBar));
        // Gives the toolbar the grid as the target for the search filter.
        toolBar.TreeList = callGrid;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The toolbar is disposed here only on explicit disposal, before the base class
            // releases the grid side.
            ToolBar.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Properties

    public ICallListToolBarViewModel ToolBar { get; }

    #endregion
}
