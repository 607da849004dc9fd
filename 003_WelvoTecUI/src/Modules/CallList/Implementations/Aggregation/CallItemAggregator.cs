using System;
using System.Diagnostics.CodeAnalysis;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

/// <summary>
///     An aggregator for <see cref="ICallAggregationItem"/>s.
/// </summary>
internal class CallItemAggregator : CallListItemAggregator<CallKey, ICallAggregationItem>
{
    private readonly ICallInfoProvider callInfoProvider;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CallItemAggregator"/> class.
    /// </summary>
    /// <param name="callInfoProvider">
    ///     The call info provider.
    /// </param>
    public CallItemAggregator(ICallInfoProvider callInfoProvider)
    {
        // The provider resolves the call info only once per key, when the first node with that key
        // creates its item.
        this.callInfoProvider = callInfoProvider ?? throw new ArgumentNullException(
            nameof(callInfoProvider));
    }

    #region CallListItemAggregator<CallKey,ICallAggregationItem> members

    /// <summary>
    ///     Tries to get the key for the specified node.
    /// </summary>
    /// <param name="node">
    ///     The node.
    /// </param>
    /// <param name="key">
    ///     Upon return, contains the key.
    /// </param>
    /// <returns>
    ///     <see langword="true"/> if a key was found; <see langword="false"/> if
    ///     not.
    /// </returns>
    protected override bool TryGetKey(
        CallTreeNodeRow node,
        [MaybeNullWhen(false)]
        out CallKey key)
    {
        // Every node yields a key, so no node is skipped by this aggregator. Nodes with equal keys
        // share one aggregation item.
        ArgumentNullException.ThrowIfNull(node);

        key = new CallKey(node);
        return true;
    }

    /// <summary>
    ///     Creates an aggregation item for the specified node.
    /// </summary>
    /// <param name="node">
    ///     The node.
    /// </param>
    /// <param name="key">
    ///     The key.
    /// </param>
    /// <returns>
    ///     The new aggregation item.
    /// </returns>
    protected override ICallAggregationItem CreateItem(CallTreeNodeRow node, CallKey key)
    {
        ArgumentNullException.ThrowIfNull(node);

        // The item is created from the first node seen for the key. Later nodes with the same key
        // only add their statistics to it.
        return new CallAggregationItem(callInfoProvider.GetCallInfo(node));
    }

    #endregion CallListItemAggregator<CallKey,ICallAggregationItem> members
}
