/*
 * Builds context menus for tree items. CreateMenu makes an empty menu, lets the virtual
 * PopulateMenu fill it, and returns null when nothing was added. The base population adds only
 * collapse commands, each chosen by the item's matching Has flag and bound to its generated
 * command. Subclasses extend PopulateMenu to add further entries.
 */
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using WelvoTec.UI.Modules.TreeList.Views;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

class TreeListItemMenuProvider : ITreeListItemMenuProvider
{
  #region Fields

  private readonly IImageService imageService;

  #endregion

  #region Constructor

  public TreeListItemMenuProvider(IImageService imageService)
  {
    this.imageService = imageService ?? throw new ArgumentNullException(nameof(imageService));
  }

  #endregion

  #region Helpers

  protected ImageSource GetImage(object resourceKey)
  {
    return this.imageService.GetImage(resourceKey);
  }

  #endregion

  /// <summary>
  /// An empty result becomes null, so a caller can skip opening a menu.
  /// </summary>
  public IContextMenuViewModel? CreateMenu(ITreeListItem item)
  {
    ArgumentNullException.ThrowIfNull(item);

    var menu = new ContextMenuViewModel();

    this.PopulateMenu(menu, item);

    // Stop if the menu is empty.
    if (menu.Items.Count <= 0)
    {
      return null;
    }

    return menu;
  }

  /// <summary>
  /// Override to add entries; calling the base keeps the collapse entries.
  /// </summary>
  protected virtual void PopulateMenu(IContextMenuViewModel menu,
                                      ITreeListItem item)
  {
    ArgumentNullException.ThrowIfNull(menu);
    ArgumentNullException.ThrowIfNull(item);

    this.AddCollapseMenu(menu, item);
  }

  /// <summary>
  /// Collects buttons in a fixed order: all, others, descendants, siblings. Each one appears only
  /// when its Has flag is set on the item.
  /// </summary>
  private void AddCollapseMenu(IContextMenuViewModel menu,
                               ITreeListItem item)
  {
    // Create the items.
    var items = new List<object>();
    if (item.HasCollapseAll)
    {
      var bar = new BarButtonViewModel("CollapseAll",
                                       Strings.CollapseAll,
                                       item.CollapseAllCommand)
                {
                  Description = Strings.CollapseAllDescription,
                  SmallImageSource = this.GetImage(TreeListResourceKeys.CollapseMultipleIcon)
                };
      items.Add(bar);
    }

    if (item.HasCollapseOthers)
    {
      var bar = new BarButtonViewModel("CollapseOthers",
                                       Strings.CollapseOthers,
                                       item.CollapseOthersCommand)
                {
                  Description = Strings.CollapseOthersDescription,
                  SmallImageSource = this.GetImage(TreeListResourceKeys.CollapseMultipleIcon)
                };
      items.Add(bar);
    }

    if (item.HasCollapseDescendants)
    {
      var bar = new BarButtonViewModel("CollapseDescendants",
                                       Strings.CollapseDescendants,
                                       item.CollapseDescendantsCommand)
                {
                  Description = Strings.CollapseDescendantsDescription,
                  SmallImageSource = this.GetImage(TreeListResourceKeys.CollapseMultipleIcon)
                };
      items.Add(bar);
    }

    if (item.HasCollapseSiblings)
    {
      var bar = new BarButtonViewModel("CollapseSiblings",
                                       Strings.CollapseSiblings,
                                       item.CollapseSiblingsCommand)
                {
                  Description = Strings.CollapseSiblingsDescription,
                  SmallImageSource = this.GetImage(TreeListResourceKeys.CollapseMultipleIcon)
                };
      items.Add(bar);
    }

    // Add the items.
    switch (items.Count)
    {
      // Create a popup button if there are multiple collapse items.
      case > 1:
      {
        var popupButton = new BarPopupButtonViewModel("Collapse",
                                                      Strings.Collapse)
                          {
                            SmallImageSource = this.GetImage(TreeListResourceKeys.CollapseMultipleIcon)
                          };
        popupButton.MenuItems.AddRange(items);
        menu.Items.Add(popupButton);
        break;
      }
      case 1:
      {
        // Add the single item left.
        menu.Items.Add(items[0]);
        break;
      }
    }
  }
}
