// Stand-in for ActiproSoftware's TreeListViewItemCell: the container of one cell of a tree list view row.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListViewItemCell : ContentControl
{
    public TreeListViewItemCell(TreeListViewColumn column, object item)
    {
        ArgumentNullException.ThrowIfNull(column);
        Column = column;
        Content = item;
        ContentTemplate = column.CellTemplate;
        Padding = column.CellPadding;
        BorderThickness = column.CellBorderThickness;
        if (column.CellContainerStyle is { } style && style.TargetType.IsInstanceOfType(this))
        {
            Style = style;
        }
        SetBinding(WidthProperty, new System.Windows.Data.Binding(nameof(TreeListViewColumn.Width)) { Source = column, Converter = GridLengthToWidthConverter.Instance });
    }

    public TreeListViewColumn Column { get; }
}
