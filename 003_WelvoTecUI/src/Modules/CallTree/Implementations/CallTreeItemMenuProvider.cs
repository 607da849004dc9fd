/*
 * Builds the context menu for call tree items by taking the call grid's menu and, when the item is
 * a call tree item, putting two buttons at the top that run commands exposed by the item itself.
 * Any other item gets the base menu unchanged.
 */
using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using ActiproSoftware.Windows.Extensions;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.CallTree.Views;
using WelvoTec.UI.Modules.TreeList.Interfaces;
namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    /// <summary>
    /// Provides menus for the call tree.
    /// </summary>
    /// <param name="imageService">
    /// The image service.
    /// </param>
    internal class CallTreeItemMenuProvider(IImageService imageService) : CallGridItemMenuProvider(imageService)
    {
        /// <inheritdoc />
        protected override void PopulateMenu(IContextMenuViewModel menu, ITreeListItem item)
        {
            // The base menu is filled first so the call tree buttons can be inserted ahead of its
            // entries.
            base.PopulateMenu(menu, item);

            if (item is ICallCallTreeItem treeItem)
            {
                // The separator is added only when the base menu has entries, so a menu holding
                // just the two buttons has no stray divider. It goes in at index 0 before the
                // range insert, so it ends up between the new buttons and the base entries.
                if (menu.Items.Count > 0)
                    menu.Items.Insert(0, new BarSeparatorViewModel());

                // Inserting the whole range at index 0 keeps the two buttons in the listed order,
                // above the separator.
                menu.Items.InsertRange(0,
                [
                    new BarButtonViewModel("ExpandExpensiveCalls", Strings.ExpandExpensiveCalls, treeItem.ExpandExpensiveCallsCommand)
                    {
                        Description = Strings.ExpandExpensiveCallsDescription,
                        SmallImageSource = GetImage(CallTreeResourceKeys.ExpandExpensiveCallsIcon)
                    },
                    new BarButtonViewModel("ViewSubtreeMethods", Strings.ViewSubtreeMethods, treeItem.ViewSubtreeMethodsCommand)
                    {
                        Description = Strings.ViewSubtreeMethodsDescription,
                        SmallImageSource = GetImage(CallTreeResourceKeys.ViewSubtreeMethodsIcon)
                    }
                ]);
            }
        }
    }
}
