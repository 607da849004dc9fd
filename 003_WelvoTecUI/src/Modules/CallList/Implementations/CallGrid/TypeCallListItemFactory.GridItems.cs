/*
 * Builds the type call list tree from an aggregation result, with type rows at the top and the
 * method calls declared by each type as their children. Call items are created first and grouped
 * by the method's declaring type. Each type item then receives its group. Every created item is
 * registered with the shared maximums after its values are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.CallGrid;

/// <summary>
///     A factory for the items of the type call list.
/// </summary>
internal class TypeCallListItemFactory : CallListItemFactory
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="TypeCallListItemFactory"/> class.
    /// </summary>
    public TypeCallListItemFactory()
        : base(
            Strings.TypeCallListName,
            true)
    {
    }

    /// <summary>
    ///     Creates a new root item.
    /// </summary>
    /// <param name="aggregationResult">
    ///     The aggregation result.
    /// </param>
    /// <param name="tree">
    ///     The tree.
    /// </param>
    /// <param name="maximums">
    ///     The maximums.
    /// </param>
    /// <returns>
    ///     The new root item.
    /// </returns>
    public override ITreeListItem CreateRootItem(
        ICallListAggregationResult aggregationResult,
        ICallGridTree tree,
        CallGridMaximums maximums)
    {
        ArgumentNullException.ThrowIfNull(aggregationResult);
        ArgumentNullException.ThrowIfNull(tree);
        ArgumentNullException.ThrowIfNull(maximums);

        // Calls whose CallInfo has no method are dropped. ToLookup runs at once, so every call
        // item is created and added to the maximums here.
        var callItemsByType = aggregationResult
            .Calls
            .Where(call => call.CallInfo is IHasMethod)
            .Select(call => CreateCallItem(call, tree, maximums))
            .ToLookup(item => ((IHasMethod)item.CallInfo).Method.DeclaringType);

        // A type with no matching calls gets an empty group from the lookup. The Select is lazy,
        // so type items are created only when the sequence is enumerated.
        var types = aggregationResult
            .Types
            .Select(type => CreateTypeItem(type, tree, maximums, callItemsByType[type.ProfiledType]));

        return new RootTreeListItem(tree, types);
    }

    #region Implementation

    private static CallCallGridItem CreateCallItem(
        ICallAggregationItem call,
        ICallGridTree tree,
        CallGridMaximums maximums)
    {
        // Each call row sits under its declaring type's row and is formatted with OmitMethodType.
        var item = new CallCallGridItem(tree)
        {
            CallInfo = call.CallInfo,
            StringOptions = CallStringOptions.OmitMethodType,
            HasCollapseAll = true,
            HasCollapseOthers = true,
        };

        // Values are copied into the item before it is added to the maximums, so the maximums see
        // the aggregated numbers.
        call.FillGridItem(item);
        maximums.AddItem(item);
        return item;
    }

    private static TypeCallGridItem CreateTypeItem(
        ITypeAggregationItem type,
        ICallGridTree tree,
        CallGridMaximums maximums,
        IEnumerable<ITreeListItem> children)
    {
        var item = new TypeCallGridItem(tree, children)
        {
            ProfiledType = type.ProfiledType,
            HasCollapseAll = true,
            HasCollapseOthers = true
        };

        // Fills in the type's aggregated times, counts and node ids before the maximums take the
        // item into account.
        type.FillGridItem(item);
        maximums.AddItem(item);
        return item;
    }

    #endregion Implementation
}
