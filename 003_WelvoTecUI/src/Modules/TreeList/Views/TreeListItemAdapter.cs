/*
 * Maps the grid control's tree queries onto ITreeListItem members: it sets the binding paths for
 * children, expansion and selection by name, and each override casts the item and reads or writes
 * the matching property. Children load lazily: asking for an unloaded item that can have children
 * starts LoadChildrenAsync without waiting, and the current Children list is returned.
 */
using ActiproSoftware.Windows.Controls.Grids;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Collections;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.TreeList.Views;

internal class TreeListItemAdapter : TreeListBoxItemAdapter
{
    public TreeListItemAdapter()
    {
        this.ChildrenPath = "Children";
        this.IsExpandedPath = "IsExpanded";
        this.IsSelectedPath = "IsSelected";
    }
    public override IEnumerable GetChildren(TreeListBox ownerControl, object item)
    {
        var treeItem = (ITreeListItem)item;
        if (!treeItem.ChildrenLoaded && treeItem.CanHaveChildren)
        {
            // The load is not awaited, so Children is returned before it finishes and may still be
            // empty.
            Async.Begin(() => treeItem.LoadChildrenAsync());
        }
        return treeItem.Children;
    }
    public override bool CanHaveChildren(TreeListBox ownerControl, object item)
    {
        var treeItem = (ITreeListItem)item;
        // Meta items count as expandable even when CanHaveChildren is false.
        return treeItem.CanHaveChildren || treeItem.IsMeta;
    }
    public override TreeItemChildrenQueryMode GetChildrenQueryMode(TreeListBox ownerControl, object item)
    {
        var treeItem = (ITreeListItem)item;
        // Meta items have their children recalculated on every query, while other items reuse
        // children already retrieved.
        return treeItem.IsMeta ? TreeItemChildrenQueryMode.RecalculateAndRetrieve : TreeItemChildrenQueryMode.RetrieveIfExisting;
    }
    public override bool GetIsExpanded(TreeListBox ownerControl, object item)
    {
        var treeItem = (ITreeListItem)item;
        // Meta items always report collapsed, whatever their IsExpanded holds.
        return treeItem.IsMeta ? false : treeItem.IsExpanded;
    }
    public override void SetIsExpanded(TreeListBox ownerControl, object item, bool value)
    {
        ((ITreeListItem)item).IsExpanded = value;
    }
    public override bool GetIsSelected(TreeListBox ownerControl, object item)
    {
        return ((ITreeListItem)item).IsSelected;
    }
    public override void SetIsSelected(TreeListBox ownerControl, object item, bool value)
    {
        ((ITreeListItem)item).IsSelected = value;
    }
    public override string GetSearchText(TreeListBox ownerControl, object item)
    {
        return ((ITreeListItem)item).SearchText;
    }
    public override ICommand GetDefaultActionCommand(TreeListBox ownerControl, object item)
    {
        return ((ITreeListItem)item).DefaultActionCommand;
    }
}
