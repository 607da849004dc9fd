// Stand-in for ActiproSoftware's column event arguments.
namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListViewColumnEventArgs(TreeListViewColumn column) : EventArgs
{
    public TreeListViewColumn Column { get; } = column ?? throw new ArgumentNullException(nameof(column));
}
