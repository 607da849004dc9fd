/*
 * Builds a type list item from a source tree item and an optional grouping parent, then
 * initializes it with the grid item factory passed in by the caller; the factory keeps no state.
 */
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.CallGrid;

internal class TypeCallListItemFactory
{
    public ITypeCallListItem Invoke(
        ITypeCallTreeItem sourceItem,
        IGroupingTreeViewModel? parent,
        CallGridItemFactory factory
    )
    {
        ArgumentNullException.ThrowIfNull(sourceItem);
        ArgumentNullException.ThrowIfNull(factory);

        ITypeCallListItem item = new TypeCallListItem(sourceItem, parent);
        item.Initialize(factory);
        return item;
    }
}
