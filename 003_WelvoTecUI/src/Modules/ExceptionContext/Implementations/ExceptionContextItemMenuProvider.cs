/*
 * Builds the context menu for exception-context rows. It takes the exception grid menu from the
 * base class and puts a "Show in Call Tree" button at the top. The base option
 * HasViewExceptionContexts is turned off for this provider.
 */
using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using ActiproSoftware.Windows.Extensions;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionContext.Views;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal class ExceptionContextItemMenuProvider : ExceptionGridItemMenuProvider
{
    public ExceptionContextItemMenuProvider(IImageService imageService)
        : base(imageService)
    {
        // This is set in the constructor, so it applies to every menu this instance populates.
        HasViewExceptionContexts = false;
    }

    protected override void PopulateMenu(IContextMenuViewModel menu, ITreeListItem item)
    {
        base.PopulateMenu(menu, item);

        if (item is IExceptionContextItem exceptionContextItem)
        {
            // The separator is added only when the base class added items, so a menu with no other
            // items never ends in a bare separator.
            if (menu.Items.Count > 0)
                menu.Items.Insert(0, new BarSeparatorViewModel());

            // The separator is inserted at index 0 first, and the button goes at index 0 after it.
            // For example, three base items become: button, separator, then the three base items,
            // five entries in total.
            menu.Items.InsertRange(0,
            [
                new BarButtonViewModel("ShowInCallTree", Strings.ShowInCallTree, exceptionContextItem.ShowInCallTreeCommand)
                {
                    Description = Strings.ShowInCallTreeDescription,
                    SmallImageSource = GetImage(ExceptionContextResourceKeys.ShowInCallTreeIcon)
                },
            ]);
        }
    }
}
