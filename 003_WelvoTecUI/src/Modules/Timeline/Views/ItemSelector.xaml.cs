/*
 * Code-behind for the ItemSelector user control, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views;

internal partial class ItemSelector : UserControl
{
    public ItemSelector()
    {
        InitializeComponent();
    }
}
