// Stand-in for ActiproSoftware's tree list view: converts a column's GridLength width to the
// width of its header and cells (NaN, i.e. sized to content, unless absolute).
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ActiproSoftware.Windows.Controls.Grids;

internal sealed class GridLengthToWidthConverter : IValueConverter
{
    public static GridLengthToWidthConverter Instance { get; } = new();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        => value is GridLength { IsAbsolute: true } width ? width.Value : double.NaN;

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        => value is double width && !double.IsNaN(width) ? new GridLength(width) : GridLength.Auto;
}
