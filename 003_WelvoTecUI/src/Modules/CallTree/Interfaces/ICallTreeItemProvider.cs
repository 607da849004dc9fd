/*
 * Asynchronously creates an array of call tree items for a tree under a parent node id, which may
 * be null.
 */
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeItemProvider
{
    Task<ICallCallTreeItem[]> CreateItemsAsync(
        ICallTreeTree tree,
        long? parentNodeId,
        CancellationToken cancellationToken = default);
}
