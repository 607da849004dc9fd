/*
 * Aggregation item for one profiled type, exposing that ProfiledType.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

internal interface ITypeAggregationItem : ICallListAggregationItem
{
    ProfiledType ProfiledType { get; }
}
