/*
 * Builds the "calls" view of a call list: one flat grid row per aggregated call, all placed
 * directly under a root item. Each row takes its call info from the aggregation item, has its
 * columns filled by it, and is added to the shared maximums.
 */
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.CallGrid;

internal class CallCallListItemFactory() : CallListItemFactory(Strings.CallCallListName, false)
{
    #region Methods

    public override ITreeListItem CreateRootItem(ICallListAggregationResult aggregationResult, ICallGridTree tree, CallGridMaximums maximums)
    {
        ArgumentNullException.ThrowIfNull(aggregationResult);
        ArgumentNullException.ThrowIfNull(tree);
        ArgumentNullException.ThrowIfNull(maximums);

        // Select is deferred, so each row is created, and added to maximums, only when the root
        // item enumerates this sequence.
        var callGridItems = aggregationResult.Calls.Select(call => CreateCallItem(call, tree, maximums));
        return new RootTreeListItem(tree, callGridItems);
    }

    private static CallCallGridItem CreateCallItem(ICallAggregationItem call, ICallGridTree tree, CallGridMaximums maximums)
    {
        // The row is bound to the tree it will live in, so it must receive the same tree that the
        // root item gets.
        var callItem = new CallCallGridItem(tree) { CallInfo = call.CallInfo };
        // The aggregation item fills the row's values. This happens before AddItem so that the
        // maximums see the final values.
        call.FillGridItem(callItem);

        maximums.AddItem(callItem);

        return callItem;
    }

    #endregion
}
