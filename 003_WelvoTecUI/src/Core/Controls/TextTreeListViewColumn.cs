/*
 * Gives text columns 7 units of cell padding on the left and right and none above or below, by
 * overriding the inherited CellPadding default.
 */
using ActiproSoftware.Windows.Controls.Grids;
using System.Windows;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents <see cref="TreeListViewColumn"/> containing text.
/// </summary>
internal class TextTreeListViewColumn : BaseTreeListViewColumn
{
    static TextTreeListViewColumn()
    {
        CellPaddingProperty.OverrideMetadata(typeof(TextTreeListViewColumn), new PropertyMetadata(new Thickness(7, 0, 7, 0)));
    }
}
