/*
 * Adds a "view exception contexts" button to the top of the context menu that the tree list base
 * provider builds. It does so only for items that are single exceptions, and only while
 * HasViewExceptionContexts is true. The button runs the item's own command, so the provider keeps
 * no state beyond that switch.
 */
using System.Collections.Generic;
using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using ActiproSoftware.Windows.Extensions;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionGridItemMenuProvider : TreeListItemMenuProvider
    {
        /// <summary>
        /// Defaults to true; setting it to false leaves the base menu unchanged for every item.
        /// </summary>
        public bool HasViewExceptionContexts { get; set; } = true;

        public ExceptionGridItemMenuProvider(IImageService imageService)
            : base(imageService)
        {
        }

        protected override void PopulateMenu(IContextMenuViewModel menu, ITreeListItem item)
        {
            base.PopulateMenu(menu, item);

            if (HasViewExceptionContexts && item is ISingleExceptionGridItem singleException)
            {
                // The separator goes in at index 0 first and the button is then inserted ahead of
                // it, giving button, separator, base items; when the base menu is empty no
                // separator is added.
                if (menu.Items.Count > 0)
                {
                    menu.Items.Insert(0, new BarSeparatorViewModel());
                }

                menu.Items.InsertRange(0, [
                    new BarButtonViewModel("ViewExceptionContexts", Strings.ViewExceptionContexts, singleException.ViewExceptionContextsCommand)
                    {
                        Description = Strings.ViewExceptionContextsDescription,
                        SmallImageSource = GetImage(ExceptionResourceKeys.ViewExceptionContextsIcon),
                    }
                ]);
            }
        }
    }
}
