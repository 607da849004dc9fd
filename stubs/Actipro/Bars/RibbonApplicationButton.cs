// Stand-in for ActiproSoftware's RibbonApplicationButton: a button that opens a popup with its
// content (the application menu); a click on a button of the menu closes it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ActiproSoftware.Windows.Controls.Bars;

public class RibbonApplicationButton : ContentControl
{
    public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register(
        nameof(IsPopupOpen), typeof(bool), typeof(RibbonApplicationButton), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
        nameof(Label), typeof(string), typeof(RibbonApplicationButton), new PropertyMetadata("File"));

    public RibbonApplicationButton()
    {
        var toggle = new FrameworkElementFactory(typeof(ToggleButton));
        toggle.SetBinding(ContentControl.ContentProperty, new System.Windows.Data.Binding(nameof(Label)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
        toggle.SetBinding(ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding(nameof(IsPopupOpen)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Mode = System.Windows.Data.BindingMode.TwoWay });
        var popup = new FrameworkElementFactory(typeof(Popup));
        popup.SetValue(Popup.StaysOpenProperty, false);
        popup.SetBinding(Popup.IsOpenProperty, new System.Windows.Data.Binding(nameof(IsPopupOpen)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Mode = System.Windows.Data.BindingMode.TwoWay });
        var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
        popup.AppendChild(presenter);
        var root = new FrameworkElementFactory(typeof(Grid));
        root.AppendChild(toggle);
        root.AppendChild(popup);
        Template = new ControlTemplate(typeof(RibbonApplicationButton)) { VisualTree = root };
        // A button of the menu closes the menu when clicked (the toggle in the template does not).
        AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) =>
        {
            if (e.OriginalSource is ButtonBase button && button.TemplatedParent != this)
            {
                SetCurrentValue(IsPopupOpenProperty, false);
            }
        }));
    }

    public bool IsPopupOpen
    {
        get => (bool)GetValue(IsPopupOpenProperty);
        set => SetValue(IsPopupOpenProperty, value);
    }

    public string? Label
    {
        get => (string?)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }
}
