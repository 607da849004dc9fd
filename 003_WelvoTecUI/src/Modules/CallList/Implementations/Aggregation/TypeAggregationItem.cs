/*
 * Aggregation item for one profiled type. The constructor rejects null, so ProfiledType is never
 * null on a built item.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

internal class TypeAggregationItem : CallListAggregationItem, ITypeAggregationItem
{
    public TypeAggregationItem(ProfiledType profiledType)
    {
        ProfiledType = profiledType ?? throw new ArgumentNullException(nameof(profiledType));
    }

    public ProfiledType ProfiledType { get; }
}
