/*
 * Shows IIS profilable items in an Actipro TreeListBox by casting each item to IIISProfilableItem
 * and using its Items, IsExpanded and Name. Unlike the process adapter, it sets no selection path
 * and returns Items directly rather than through a collection view.
 */
using System.Collections;
using ActiproSoftware.Windows.Controls.Grids;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal class IISProfilableItemAdapter : TreeListBoxItemAdapter
{
    public IISProfilableItemAdapter()
    {
        ChildrenPath = nameof(IIISProfilableItem.Items);
        IsExpandedPath = nameof(IIISProfilableItem.IsExpanded);
    }

    public override IEnumerable GetChildren(TreeListBox ownerControl, object item) => ((IIISProfilableItem)item).Items;
    public override bool GetIsExpanded(TreeListBox ownerControl, object item) => ((IIISProfilableItem)item).IsExpanded;
    public override void SetIsExpanded(TreeListBox ownerControl, object item, bool value) => ((IIISProfilableItem)item).IsExpanded = value;
    /// <summary>
    /// Name is the text the tree search matches.
    /// </summary>
    public override string GetSearchText(TreeListBox ownerControl, object item) => ((IIISProfilableItem)item).Name;
}
