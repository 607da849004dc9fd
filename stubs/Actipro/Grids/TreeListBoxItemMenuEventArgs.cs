// Stand-in for ActiproSoftware's event arguments asking for an item's context menu.
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListBoxItemMenuEventArgs(object item) : EventArgs
{
    public object Item { get; } = item;

    /// <summary>The menu to open; null opens none.</summary>
    public ContextMenu? Menu { get; set; }
}
