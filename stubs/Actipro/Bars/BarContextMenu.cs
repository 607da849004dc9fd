// Stand-in for ActiproSoftware's BarContextMenu: a ContextMenu whose items may be bar view models.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Bars;

public class BarContextMenu : ContextMenu
{
    protected override DependencyObject GetContainerForItemOverride() => new BarMenuItem();

    protected override bool IsItemItsOwnContainerOverride(object item) => item is MenuItem or Separator;

    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        base.PrepareContainerForItemOverride(element, item);
        BarMenuItem.Prepare((MenuItem)element, item);
    }
}
