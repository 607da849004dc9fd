/*
 * Aggregation item tied to one call, exposing its CallInfo.
 */
using WelvoTec.Foundation.Data.Calls;

namespace WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

internal interface ICallAggregationItem : ICallListAggregationItem
{
    CallInfo CallInfo { get; }
}
