/*
 * A call row in the call tree that adds its node id, a significance flag, a settable
 * selected-stack flag and asynchronous expansion. ExpandPathAsync resolves to the item for the
 * target node id. The three ExpandExpensiveCallsAsync overloads differ only in what they pass:
 * nothing, a level count, or a level count plus a time threshold.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.Foundation.Common;
using CommunityToolkit.Mvvm.Input;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallCallTreeItem : ICallCallGridItem
{
    /// <summary>
    /// Redeclares Tree with the narrower ICallTreeTree type. This hides the base member, so access
    /// through ICallGridItem reaches the base declaration instead.
    /// </summary>
    ICallTreeTree Tree { get; }

    long NodeId { get; }

    bool IsSignificant { get; }

    bool IsSelectedStack { get; set; }

    Task<ICallCallTreeItem> ExpandPathAsync(
        long targetNodeId,
        CancellationToken cancellationToken = default);

    Task ExpandExpensiveCallsAsync(
        CancellationToken cancellationToken = default);

    Task ExpandExpensiveCallsAsync(
        int levels,
        CancellationToken cancellationToken = default);

    Task ExpandExpensiveCallsAsync(
        int levels,
        ProfilerTimeSpan expensiveTime,
        CancellationToken cancellationToken = default);

    void ViewSubtreeMethods();

    /// <summary>
    /// Async command form of ExpandExpensiveCallsAsync, for binding from the view.
    /// </summary>
    IAsyncRelayCommand ExpandExpensiveCallsCommand { get; }

    IRelayCommand ViewSubtreeMethodsCommand { get; }
}
