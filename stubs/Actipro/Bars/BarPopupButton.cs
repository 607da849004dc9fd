// Stand-in for ActiproSoftware's BarPopupButton: a button with a label and small image that opens
// a menu of its items.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.Bars;

[ContentProperty(nameof(Items))]
public class BarPopupButton : Button
{
    public static readonly DependencyProperty SmallImageSourceProperty = DependencyProperty.Register(
        nameof(SmallImageSource), typeof(ImageSource), typeof(BarPopupButton), new PropertyMetadata(null));

    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
        nameof(Label), typeof(string), typeof(BarPopupButton), new PropertyMetadata(null, (d, e) => ((BarPopupButton)d).Content = e.NewValue));

    private readonly BarContextMenu menu = new();

    public ImageSource? SmallImageSource
    {
        get => (ImageSource?)GetValue(SmallImageSourceProperty);
        set => SetValue(SmallImageSourceProperty, value);
    }

    public string? Label
    {
        get => (string?)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public ItemCollection Items => menu.Items;

    protected override void OnClick()
    {
        base.OnClick();
        menu.PlacementTarget = this;
        menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
        menu.IsOpen = menu.HasItems;
    }
}
