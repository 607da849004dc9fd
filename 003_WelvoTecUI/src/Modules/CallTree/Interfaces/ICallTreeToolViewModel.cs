/*
 * Call grid tool view model for the call tree, with its toolbar. ShowNodeAsync takes a database
 * and a node id to show and can be cancelled.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeToolViewModel : ICallGridToolViewModel
{
    ICallTreeToolBarViewModel ToolBar { get; }

    Task ShowNodeAsync(
        ISessionDatabase database,
        long nodeId,
        CancellationToken cancellationToken = default);
}
