namespace WelvoTec.UI.Modules.Ribbon.Views.Home;

/// <summary>
/// Interaction logic for MiscellaneousGroup.xaml
/// </summary>
internal partial class MiscellaneousGroup : ActiproSoftware.Windows.Controls.Bars.RibbonGroup
{
    /// <summary>
    /// Home tab group whose content is defined in XAML.
    /// </summary>
    public MiscellaneousGroup()
    {
        InitializeComponent();
    }
}
