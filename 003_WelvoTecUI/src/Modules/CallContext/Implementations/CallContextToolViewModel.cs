/*
 * View model for the call-context tool window, pairing the call grid with its own toolbar.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using System;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal class CallContextToolViewModel : CallGridToolViewModel, ICallContextToolViewModel
{
    public CallContextToolViewModel(ICallContextToolBarViewModel toolBar, ICallGridViewModel callGrid)
        : base(callGrid)
    {
        ToolBar = toolBar ?? throw new ArgumentNullException(nameof(toolBar));
        // Points the toolbar at this grid so its commands act on the grid's selection.
        toolBar.TreeList = callGrid;
    }

    public ICallContextToolBarViewModel ToolBar { get; }

    protected override void Dispose(bool disposing)
    {
        // The toolbar is disposed with this view model, and only on an explicit Dispose call, not
        // from a finalizer.
        if (disposing)
        {
            ToolBar.Dispose();
        }

        base.Dispose(disposing);
    }
}
