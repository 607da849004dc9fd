namespace WelvoTec.UI.Modules.Ribbon.Views.Home;

/// <summary>
/// Interaction logic for LanguageGroup.xaml
/// </summary>
internal partial class LanguageGroup : ActiproSoftware.Windows.Controls.Bars.RibbonGroup
{
    /// <summary>
    /// Home tab group whose content is defined in XAML.
    /// </summary>
    public LanguageGroup()
    {
        InitializeComponent();
    }
}
