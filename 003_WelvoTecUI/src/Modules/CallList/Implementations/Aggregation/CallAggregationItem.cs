using System;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

/// <summary>
///     A single call aggregation item.
/// </summary>
internal class CallAggregationItem : CallListAggregationItem, ICallAggregationItem
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="CallAggregationItem"/> class.
    /// </summary>
    /// <param name="callInfo">
    ///     The call info for this item.
    /// </param>
    public CallAggregationItem(CallInfo callInfo)
    {
        // The call info is fixed for the item's lifetime, and every node aggregated into it shares
        // it.
        CallInfo = callInfo ?? throw new ArgumentNullException(nameof(callInfo));
    }

    /// <summary>
    ///     Gets the call info for this item.
    /// </summary>
    /// <value>
    ///     The call info for this item.
    /// </value>
    public CallInfo CallInfo { get; }
}
