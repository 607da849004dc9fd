// Stand-in for ActiproSoftware's bar menu item: a MenuItem that shows the bar view models
// (button, popup button, separator) given as items.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ActiproSoftware.Windows.Controls.Bars.Mvvm;

namespace ActiproSoftware.Windows.Controls.Bars;

public class BarMenuItem : MenuItem
{
    private static readonly ControlTemplate SeparatorTemplate = new(typeof(MenuItem)) { VisualTree = new FrameworkElementFactory(typeof(Separator)) };

    protected override DependencyObject GetContainerForItemOverride() => new BarMenuItem();

    protected override bool IsItemItsOwnContainerOverride(object item) => item is MenuItem or Separator;

    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
        base.PrepareContainerForItemOverride(element, item);
        Prepare((MenuItem)element, item);
    }

    /// <summary>Binds <paramref name="menuItem"/> to the bar view model <paramref name="item"/>.</summary>
    internal static void Prepare(MenuItem menuItem, object item)
    {
        switch (item)
        {
            case BarSeparatorViewModel:
                menuItem.Template = SeparatorTemplate;
                menuItem.IsEnabled = false;
                break;
            case BarButtonViewModel:
                menuItem.SetBinding(HeaderedItemsControl.HeaderProperty, nameof(BarButtonViewModel.Label));
                menuItem.SetBinding(MenuItem.CommandProperty, nameof(BarButtonViewModel.Command));
                menuItem.SetBinding(ToolTipProperty, nameof(BarButtonViewModel.Description));
                SetIcon(menuItem, nameof(BarButtonViewModel.SmallImageSource));
                break;
            case BarPopupButtonViewModel:
                menuItem.SetBinding(HeaderedItemsControl.HeaderProperty, nameof(BarPopupButtonViewModel.Label));
                menuItem.SetBinding(ToolTipProperty, nameof(BarPopupButtonViewModel.Description));
                menuItem.SetBinding(ItemsControl.ItemsSourceProperty, nameof(BarPopupButtonViewModel.MenuItems));
                SetIcon(menuItem, nameof(BarPopupButtonViewModel.SmallImageSource));
                break;
        }
    }

    private static void SetIcon(MenuItem menuItem, string path)
    {
        var image = new System.Windows.Controls.Image { Width = 16, Height = 16 };
        image.SetBinding(System.Windows.Controls.Image.SourceProperty, new Binding(path) { Source = menuItem.DataContext });
        menuItem.Icon = image;
    }
}
