// Stand-in for ActiproSoftware's TreeListView: a TreeListBox whose rows are cells of Columns,
// under a row of column headers (with the column's sort direction); a header click raises
// ColumnHeaderTapped.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListView : TreeListBox
{
    /// <summary>
    /// This stub only stores ExpansionColumnIndex and never reads it, so the expander always sits
    /// at the left edge of the whole row; Actipro's TreeListView places the expander and the
    /// indentation in the column at this index.
    /// </summary>
    public static readonly DependencyProperty ExpansionColumnIndexProperty = DependencyProperty.Register(
        nameof(ExpansionColumnIndex), typeof(int), typeof(TreeListView), new PropertyMetadata(0));

    private static readonly IValueConverter SortGlyphConverter = new SortDirectionGlyphConverter();

    private readonly StackPanel headers = new() { Orientation = Orientation.Horizontal };

    public TreeListView()
    {
        Columns.CollectionChanged += Columns_CollectionChanged;
        var root = new FrameworkElementFactory(typeof(DockPanel));
        var header = new FrameworkElementFactory(typeof(ContentPresenter));
        header.SetValue(DockPanel.DockProperty, Dock.Top);
        header.SetValue(ContentPresenter.ContentProperty, headers);
        var scroll = new FrameworkElementFactory(typeof(ScrollViewer));
        scroll.SetValue(ScrollViewer.CanContentScrollProperty, true);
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
        // A header may be an element: free it from its old presenter before showing it again.
        foreach (var presenter in headers.Children.OfType<Button>().Select(b => ((StackPanel)b.Content).Children[0]).OfType<ContentPresenter>())
        {
            BindingOperations.ClearBinding(presenter, ContentPresenter.ContentProperty);
        }
        headers.Children.Clear();
        foreach (var column in Columns)
        {
            var sortGlyph = new TextBlock { Margin = new Thickness(4, 0, 0, 0) };
            sortGlyph.SetBinding(TextBlock.TextProperty, new Binding(nameof(TreeListViewColumn.SortDirection)) { Source = column, Converter = SortGlyphConverter });
            var content = new StackPanel { Orientation = Orientation.Horizontal };
            var header = new ContentPresenter();
            header.SetBinding(ContentPresenter.ContentProperty, new Binding(nameof(TreeListViewColumn.Header)) { Source = column });
            content.Children.Add(header);
            content.Children.Add(sortGlyph);
            var button = new Button { Content = content, HorizontalContentAlignment = HorizontalAlignment.Left };
            button.SetBinding(WidthProperty, new Binding(nameof(TreeListViewColumn.Width)) { Source = column, Converter = GridLengthToWidthConverter.Instance });
            button.Click += (s, a) => ColumnHeaderTapped?.Invoke(this, new TreeListViewColumnEventArgs(column));
            headers.Children.Add(button);
        }
        Refresh();
    }
}
