/*
 * Tool window view model that owns one call grid, which it disposes with itself and detaches from
 * its tree on close.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

class CallGridToolViewModel(
    ICallGridViewModel callGrid)
    : ToolViewModel, ICallGridToolViewModel
{
    public ICallGridViewModel CallGrid { get; } = callGrid ?? throw new ArgumentNullException(nameof(callGrid));

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            CallGrid.Dispose();
        }

        base.Dispose(disposing);
    }

    protected override void OnClosed()
    {
        base.OnClosed();

        // Closing clears the grid's source and tree so they are released. The null-forgiving
        // operator only silences nullability warnings.
        CallGrid.TreeSource = null!;
        CallGrid.Tree = null!;
    }
}
