/*
 * Code-behind for the ribbon's quick access toolbar; it only loads the content defined in XAML.
 */
using ActiproSoftware.Windows;

namespace WelvoTec.UI.Modules.Ribbon.Views;

/// <summary>
/// Interaction logic for QuickAccessToolbar.xaml
/// </summary>
internal partial class QuickAccessToolBar : ActiproSoftware.Windows.Controls.Bars.RibbonQuickAccessToolBar
{
    public QuickAccessToolBar()
    {
        InitializeComponent();
    }
}
