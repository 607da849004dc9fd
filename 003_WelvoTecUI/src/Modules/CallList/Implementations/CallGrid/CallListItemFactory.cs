/*
 * Base for call-list item factories: it holds a display name and whether top-level rows are
 * indented. Subclasses decide how an aggregation result becomes a root tree item.
 */
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.CallGrid;

internal abstract class CallListItemFactory(string name, bool isTopLevelIndented) : ICallListItemFactory
{
    #region Properties

    /// <summary>
    /// A null name is rejected at construction, so Name is never null.
    /// </summary>
    public string Name { get; } = name ?? throw new ArgumentNullException(nameof(name));
    public bool IsTopLevelIndented { get; } = isTopLevelIndented;

    #endregion

    #region Methods

    /// <summary>
    /// Implementations fill maximums as they create items. The caller copies maximums to the tree
    /// afterwards.
    /// </summary>
    public abstract ITreeListItem CreateRootItem(ICallListAggregationResult aggregationResult, ICallGridTree tree, CallGridMaximums maximums);

    #endregion
}
