/*
 * Supplies context menus for a tree list box. While attached, it handles the control's item menu
 * requests. When the item is a tree list item that returns a context menu view model, it sets a
 * new menu view bound to that model; otherwise the request's menu is left as it was.
 */
using ActiproSoftware.Windows.Controls.Grids;
using Microsoft.Xaml.Behaviors;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.TreeList.Views;

internal class TreeListItemMenuBehavior : Behavior<TreeListBox>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.ItemMenuRequested += AssociatedObject_ItemMenuRequested;
    }
    protected override void OnDetaching()
    {
        AssociatedObject.ItemMenuRequested -= AssociatedObject_ItemMenuRequested;
        base.OnDetaching();
    }
    private void AssociatedObject_ItemMenuRequested(object? sender, TreeListBoxItemMenuEventArgs e)
    {
        if (e.Item is ITreeListItem listItem && listItem.GetContextMenu() is IContextMenuViewModel menu)
        {
            e.Menu = new ContextMenuView() { DataContext = menu };
        }
    }
}
