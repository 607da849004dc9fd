// Stand-in for ActiproSoftware's Ribbon: a tab control whose tabs (Tabs) are RibbonTabItems,
// with the application button and the quick access toolbar in a row before the tab headers.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Controls.Bars;

public class Ribbon : TabControl
{
    public static readonly DependencyProperty ApplicationButtonContentProperty = DependencyProperty.Register(
        nameof(ApplicationButtonContent), typeof(object), typeof(Ribbon), new PropertyMetadata(null));

    public static readonly DependencyProperty QuickAccessToolBarContentProperty = DependencyProperty.Register(
        nameof(QuickAccessToolBarContent), typeof(object), typeof(Ribbon), new PropertyMetadata(null));

    public Ribbon()
    {
        var header = new FrameworkElementFactory(typeof(StackPanel));
        header.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        header.SetValue(DockPanel.DockProperty, Dock.Top);
        header.AppendChild(Presenter(nameof(ApplicationButtonContent)));
        header.AppendChild(Presenter(nameof(QuickAccessToolBarContent)));
        var tabPanel = new FrameworkElementFactory(typeof(TabPanel));
        tabPanel.SetValue(Panel.IsItemsHostProperty, true);
        header.AppendChild(tabPanel);
        var content = new FrameworkElementFactory(typeof(ContentPresenter));
        content.SetValue(ContentPresenter.ContentSourceProperty, nameof(SelectedContent));
        var root = new FrameworkElementFactory(typeof(DockPanel));
        root.AppendChild(header);
        root.AppendChild(content);
        Template = new ControlTemplate(typeof(Ribbon)) { VisualTree = root };
    }

    public object? ApplicationButtonContent
    {
        get => GetValue(ApplicationButtonContentProperty);
        set => SetValue(ApplicationButtonContentProperty, value);
    }

    public object? QuickAccessToolBarContent
    {
        get => GetValue(QuickAccessToolBarContentProperty);
        set => SetValue(QuickAccessToolBarContentProperty, value);
    }

    public ItemCollection Tabs => Items;

    private static FrameworkElementFactory Presenter(string contentPropertyName)
    {
        var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
        presenter.SetBinding(ContentPresenter.ContentProperty, new Binding(contentPropertyName) { RelativeSource = RelativeSource.TemplatedParent });
        presenter.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
        return presenter;
    }
}
