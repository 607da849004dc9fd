// Stand-in for ActiproSoftware's RibbonGroup: a labelled group of controls in a ribbon tab.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Bars;

public class RibbonGroup : HeaderedItemsControl
{
    public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
        nameof(Label), typeof(string), typeof(RibbonGroup), new PropertyMetadata(null, (d, e) => ((RibbonGroup)d).Header = e.NewValue));

    public RibbonGroup()
    {
        var panel = new FrameworkElementFactory(typeof(StackPanel));
        panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        ItemsPanel = new ItemsPanelTemplate(panel);
    }

    public string? Label
    {
        get => (string?)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }
}
