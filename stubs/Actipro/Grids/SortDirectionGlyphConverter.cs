// Stand-in for ActiproSoftware's tree list view: shows a column's sort direction as a glyph in its header.
using System.Globalization;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Controls.Grids;

internal sealed class SortDirectionGlyphConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value switch
    {
        ColumnSortDirection.Ascending => "\u25B2",
        ColumnSortDirection.Descending => "\u25BC",
        _ => string.Empty
    };

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
}
