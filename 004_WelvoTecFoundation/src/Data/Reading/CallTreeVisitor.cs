using System;
using System.Collections.Generic;
using System.Threading;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// An abstract implementation of a <see cref="ICallTreeVisitor"/>.
/// </summary>
public abstract class CallTreeVisitor : ICallTreeVisitor
{
    /// <summary>
    /// Initializes a new <see cref="CallTreeVisitor"/> instance.
    /// </summary>
    /// <param name="nodeReader">An <see cref="ICallTreeNodeReader"/> instance that can be used for retrieving and enumerating call tree nodes.</param>
    /// <exception cref="ArgumentNullException"><paramref name="nodeReader"/> is <see langword="null"/>.</exception>
    protected CallTreeVisitor(ICallTreeNodeReader nodeReader)
    {
        // Every visitor shares this reader for child enumeration, so a null reader is rejected
        // here rather than on first visit.
        NodeReader = nodeReader ?? throw new ArgumentNullException(nameof(nodeReader));
    }

    /// <summary>
    /// Gets the <see cref="ICallTreeNodeReader"/> instance that can enumerate call tree nodes.
    /// </summary>
    /// <value>An <see cref="ICallTreeNodeReader"/> instance from the constructor.</value>
    public ICallTreeNodeReader NodeReader { get; }

    /// <summary>
    /// Begins visiting call tree nodes, starting with the specified call tree node.
    /// </summary>
    /// <param name="callTreeNodeId">The identifier of the call tree node to visit or <see langword="null"/> to visit the root of the call tree.</param>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    /// <exception cref="DataContractNotFoundException">No call tree node by the specified identifier was found.</exception>
    /// <exception cref="ObjectDisposedException">The method was called after the object was disposed.</exception>
    /// <exception cref="PlatformNotSupportedException">Recursive calls are not supported on the current platform.</exception>
    public void Visit(long? callTreeNodeId = null, CancellationToken cancellationToken = new CancellationToken())
    {
        cancellationToken.ThrowIfCancellationRequested();

        // BeginVisit runs before any node is read, so overrides can reset per-walk state such as
        // counters.
        BeginVisit(cancellationToken);

        // With an ID only that subtree is walked; without one the root's children are walked, and
        // an empty tree visits nothing but still calls BeginVisit and EndVisit.
        IEnumerable<CallTreeNodeRow> nodes = callTreeNodeId.HasValue
            ? [NodeReader.GetNode(callTreeNodeId.Value)]
            : NodeReader.GetChildren(null);

        foreach (CallTreeNodeRow node in nodes)
        {
            // Recursion.Execute drives the yielded RecursiveCall items, so depth is not bounded by
            // the thread stack.
            Recursion.Execute(() => Visit(node, cancellationToken));
        }

        // EndVisit is skipped if a visit throws or is canceled, so it only sees completed walks.
        EndVisit(cancellationToken);
    }

    /// <summary>
    /// Begins visiting call tree nodes.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    protected virtual void BeginVisit(CancellationToken cancellationToken)
    {
    }

    /// <summary>
    /// Ends visiting call tree nodes.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    protected virtual void EndVisit(CancellationToken cancellationToken)
    {
    }

    /// <summary>
    /// Visits the specified <paramref name="node"/> and any children nodes.
    /// </summary>
    /// <param name="node">The call tree node to visit.</param>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> representing the recursion state used by <see cref="Recursion.Execute"/>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="node"/> is <see langword="null"/>.</exception>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    /// <exception cref="ObjectDisposedException">The method was called after the object was disposed.</exception>
    /// <exception cref="PlatformNotSupportedException">Recursive calls are not supported on the current platform.</exception>
    protected virtual IEnumerable<RecursiveCall> Visit(CallTreeNodeRow node, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(node);
        cancellationToken.ThrowIfCancellationRequested();

        // Children are yielded lazily; cancellation is checked again as each child's own visit
        // starts.
        foreach (CallTreeNodeRow child in NodeReader.GetChildren(node.Id))
        {
            yield return new RecursiveCall(() => Visit(child, cancellationToken));
        }
    }
}
