using ActiproSoftware.Windows.Controls.Grids;
using System.Windows;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents a <see cref="TreeListViewColumn"/> containing <see cref="ValueBar"/>.
/// </summary>
internal class ValueBarTreeListViewColumn : BaseTreeListViewColumn
{
    static ValueBarTreeListViewColumn()
    {
        // A uniform 2-unit padding leaves room around the bar in each cell.
        CellPaddingProperty.OverrideMetadata(typeof(ValueBarTreeListViewColumn), new PropertyMetadata(new Thickness(2)));
    }
}
