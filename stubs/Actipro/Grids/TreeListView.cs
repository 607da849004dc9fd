// Stand-in for ActiproSoftware's TreeListView: a TreeListBox whose rows are cells of Columns,
// under a row of column headers; a header click raises ColumnHeaderTapped.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListView : TreeListBox
{
    public static readonly DependencyProperty ExpansionColumnIndexProperty = DependencyProperty.Register(
        nameof(ExpansionColumnIndex), typeof(int), typeof(TreeListView), new PropertyMetadata(0));

    private readonly StackPanel headers = new() { Orientation = Orientation.Horizontal };

    public TreeListView()
    {
        Columns.CollectionChanged += Columns_CollectionChanged;
        var root = new FrameworkElementFactory(typeof(DockPanel));
        var header = new FrameworkElementFactory(typeof(ContentPresenter));
        header.SetValue(DockPanel.DockProperty, Dock.Top);
        header.SetValue(ContentPresenter.ContentProperty, headers);
        var scroll = new FrameworkElementFactory(typeof(ScrollViewer));
        scroll.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
        root.AppendChild(header);
        root.AppendChild(scroll);
        Template = new ControlTemplate(typeof(TreeListView)) { VisualTree = root };
    }

    public event EventHandler<TreeListViewColumnEventArgs>? ColumnHeaderTapped;

    public ObservableCollection<TreeListViewColumn> Columns { get; } = [];

    public int ExpansionColumnIndex { get => (int)GetValue(ExpansionColumnIndexProperty); set => SetValue(ExpansionColumnIndexProperty, value); }

    protected internal override object CreateRowContent(object item)
    {
        var cells = new StackPanel { Orientation = Orientation.Horizontal };
        foreach (var column in Columns)
        {
            cells.Children.Add(new TreeListViewItemCell(column, item));
        }
        return cells;
    }

    private void Columns_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        headers.Children.Clear();
        foreach (var column in Columns)
        {
            var button = new Button { Content = column.Header, Width = column.Width.IsAbsolute ? column.Width.Value : double.NaN };
            button.Click += (s, a) => ColumnHeaderTapped?.Invoke(this, new TreeListViewColumnEventArgs(column));
            headers.Children.Add(button);
        }
        Refresh();
    }
}
