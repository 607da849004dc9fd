// Stand-in for ActiproSoftware's TreeListViewColumn: a column's header, width, cell template and
// sort glyph; Width changes are reported through INotifyPropertyChanged.
using System.ComponentModel;
using System.Windows;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListViewColumn : DependencyObject, INotifyPropertyChanged
{
    public static readonly DependencyProperty HeaderProperty = Register(nameof(Header), typeof(object), null);

    public static readonly DependencyProperty WidthProperty = Register(nameof(Width), typeof(GridLength), new GridLength(100));

    public static readonly DependencyProperty CellTemplateProperty = Register(nameof(CellTemplate), typeof(DataTemplate), null);

    public static readonly DependencyProperty SortDirectionProperty = Register(nameof(SortDirection), typeof(ColumnSortDirection?), null);

    public static readonly DependencyProperty CellBorderThicknessProperty = Register(nameof(CellBorderThickness), typeof(Thickness), new Thickness());

    public static readonly DependencyProperty CellPaddingProperty = Register(nameof(CellPadding), typeof(Thickness), new Thickness());

    public static readonly DependencyProperty CellContainerStyleProperty = Register(nameof(CellContainerStyle), typeof(Style), null);

    public event PropertyChangedEventHandler? PropertyChanged;

    public object? Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

    public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }

    public DataTemplate? CellTemplate { get => (DataTemplate?)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }

    public ColumnSortDirection? SortDirection { get => (ColumnSortDirection?)GetValue(SortDirectionProperty); set => SetValue(SortDirectionProperty, value); }

    public Thickness CellBorderThickness { get => (Thickness)GetValue(CellBorderThicknessProperty); set => SetValue(CellBorderThicknessProperty, value); }

    public Thickness CellPadding { get => (Thickness)GetValue(CellPaddingProperty); set => SetValue(CellPaddingProperty, value); }

    public Style? CellContainerStyle { get => (Style?)GetValue(CellContainerStyleProperty); set => SetValue(CellContainerStyleProperty, value); }

    private static DependencyProperty Register(string name, Type type, object? defaultValue)
        => DependencyProperty.Register(name, type, typeof(TreeListViewColumn), new PropertyMetadata(defaultValue, OnPropertyChanged));

    private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((TreeListViewColumn)d).PropertyChanged?.Invoke(d, new PropertyChangedEventArgs(e.Property.Name));
}
