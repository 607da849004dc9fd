/*
 * Builds the context menu for rows in the call-context list by extending the call-grid menu with a
 * "Show in Call Tree" entry.
 */
using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using ActiproSoftware.Windows.Extensions;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallContext.Views;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal class CallContextItemMenuProvider : CallGridItemMenuProvider
{
    public CallContextItemMenuProvider(IImageService imageService)
        : base(imageService)
    {
        // Turns off the base provider's HasViewCallContexts option for menus built by this
        // provider.
        HasViewCallContexts = false;
    }

    protected override void PopulateMenu(IContextMenuViewModel menu, ITreeListItem item)
    {
        // The base menu is built first, so the inserts below can put the new entry above it.
        base.PopulateMenu(menu, item);

        if (item is ICallContextItem callContextItem)
        {
            // A separator is added only when base items exist; an empty menu would otherwise start
            // with a stray separator.
            if (menu.Items.Count > 0)
            {
                menu.Items.Insert(0, new BarSeparatorViewModel());
            }

            // Inserting at index 0 after the separator gives the order: Show in Call Tree,
            // separator, then the base items.
            menu.Items.InsertRange(0, new[]
            {
                new BarButtonViewModel(
                    "ShowInCallTree",
                    Strings.ShowInCallTree,
                    callContextItem.ShowInCallTreeCommand)
                {
                    Description = Strings.ShowInCallTreeDescription,
                    SmallImageSource = GetImage(CallContextResourceKeys.ShowInCallTreeIcon)
                }
            });
        }
    }
}
