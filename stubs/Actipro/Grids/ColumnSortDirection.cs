// Stand-in for ActiproSoftware's column sort direction.
namespace ActiproSoftware.Windows.Controls.Grids;

public enum ColumnSortDirection
{
    Ascending,
    Descending
}
