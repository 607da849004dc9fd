/*
 * Turns an aggregation result into the root item of a call grid tree, using the grid maxima. The
 * result is nullable, so a factory may produce no root. Name and IsTopLevelIndented describe the
 * factory itself.
 */
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;

internal interface ICallListItemFactory
{
    string Name { get; }

    bool IsTopLevelIndented { get; }

    ITreeListItem? CreateRootItem(
        ICallListAggregationResult aggregationResult,
        ICallGridTree tree,
        CallGridMaximums maximums);
}
