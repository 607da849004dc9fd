/*
 * Shows process items as a tree in an Actipro TreeListBox. Each item is cast to IProcessItem, its
 * children come from Items, and its expansion and selection state are read from and written back
 * to the item. The path properties name the same members for binding, while the overrides read
 * them directly. An item that is not an IProcessItem throws InvalidCastException.
 */
using System.Collections;
using System.Windows.Data;
using ActiproSoftware.Windows.Controls.Grids;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal class AttachableProcessItemAdapter : TreeListBoxItemAdapter
{
    public AttachableProcessItemAdapter()
    {
        ChildrenPath = nameof(IProcessItem.Items);
        IsExpandedPath = nameof(IProcessItem.IsExpanded);
        IsSelectedPath = nameof(IProcessItem.IsSelected);
    }

    /// <summary>
    /// Children are wrapped in the default view of the Items collection, so sorting or filtering
    /// applied to that shared view also shows in the tree.
    /// </summary>
    public override IEnumerable? GetChildren(TreeListBox ownerControl, object item) => CollectionViewSource.GetDefaultView(((IProcessItem)item).Items);
    public override bool GetIsExpanded(TreeListBox ownerControl, object item) => ((IProcessItem)item).IsExpanded;
    public override void SetIsExpanded(TreeListBox ownerControl, object item, bool value) => ((IProcessItem)item).IsExpanded = value;
    public override bool GetIsSelected(TreeListBox ownerControl, object item) => ((IProcessItem)item).IsSelected;
    public override void SetIsSelected(TreeListBox ownerControl, object item, bool value) => ((IProcessItem)item).IsSelected = value;
    /// <summary>
    /// The process Name is the text matched by the tree's search.
    /// </summary>
    public override string GetSearchText(TreeListBox ownerControl, object item) => ((IProcessItem)item).Name;
}
