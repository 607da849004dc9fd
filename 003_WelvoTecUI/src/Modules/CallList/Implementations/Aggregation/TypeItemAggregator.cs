/*
 * Groups call tree nodes by the type that declares their method, giving one TypeAggregationItem
 * per key.
 */
using System.Diagnostics.CodeAnalysis;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

internal class TypeItemAggregator : CallListItemAggregator<ProfiledType, ITypeAggregationItem>
{
    private readonly ICallInfoProvider _callInfoProvider;

    public TypeItemAggregator(ICallInfoProvider callInfoProvider)
    {
        _callInfoProvider = callInfoProvider ?? throw new ArgumentNullException(nameof(callInfoProvider));
    }

    protected override bool TryGetKey(
        CallTreeNodeRow node,
        [MaybeNullWhen(false)] out ProfiledType key)
    {
        ArgumentNullException.ThrowIfNull(node);

        // When call info does not implement IHasMethod, the node gets no key, and the base class
        // skips it while keeping its stack paired.
        if (_callInfoProvider.GetCallInfo(node) is IHasMethod withMethod)
        {
            key = withMethod.Method.DeclaringType;
            return true;
        }

        key = null;
        return false;
    }

    protected override ITypeAggregationItem CreateItem(CallTreeNodeRow node, ProfiledType key)
    {
        // The node is not used here. The item starts from the type alone and collects figures when
        // the base class calls Aggregate.
        return new TypeAggregationItem(key);
    }
}
