namespace WelvoTec.UI.Modules.Ribbon.Views.Home;

/// <summary>
/// Interaction logic for HomeTab.xaml
/// </summary>
internal partial class HomeTab : ActiproSoftware.Windows.Controls.Bars.RibbonTabItem
{
    /// <summary>
    /// Home tab view whose content is defined in XAML.
    /// </summary>
    public HomeTab()
    {
        InitializeComponent();
    }
}
