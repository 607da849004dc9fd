// Stand-in for ActiproSoftware's RibbonTabItem: a tab whose children (ribbon groups) are laid out
// in a row.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace ActiproSoftware.Windows.Controls.Bars;

[ContentProperty(nameof(Items))]
public class RibbonTabItem : TabItem
{
    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
        nameof(Label), typeof(string), typeof(RibbonTabItem), new PropertyMetadata(null, (d, e) => ((RibbonTabItem)d).Header = e.NewValue));

    public RibbonTabItem()
    {
        var panel = new FrameworkElementFactory(typeof(StackPanel));
        panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        Content = new ItemsControl { ItemsSource = Items, ItemsPanel = new ItemsPanelTemplate(panel) };
    }

    public string? Label
    {
        get => (string?)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public ObservableCollection<object> Items { get; } = [];
}
