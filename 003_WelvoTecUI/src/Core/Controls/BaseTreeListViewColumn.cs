using ActiproSoftware.Windows.Controls.Grids;

using System.Windows;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents the basic functionality of a column in a <see cref="TreeListView" />.
/// </summary>
internal class BaseTreeListViewColumn : TreeListViewColumn
{
    /// <summary>
    /// Initializes the <see cref="BaseTreeListViewColumn" /> class.
    /// </summary>
    static BaseTreeListViewColumn()
    {
        // Each cell draws only its right and bottom edges, so neighbouring cells share a single
        // border line.
        CellBorderThicknessProperty.OverrideMetadata(typeof(BaseTreeListViewColumn), new PropertyMetadata(new Thickness(0, 0, 1, 1)));
        // Application.Current.Resources is read once in the static constructor; resources added
        // later are not picked up.
        CellContainerStyleProperty.OverrideMetadata(typeof(BaseTreeListViewColumn), new PropertyMetadata(Application.Current.Resources[typeof(TreeListViewItemCell)]));
    }
}
