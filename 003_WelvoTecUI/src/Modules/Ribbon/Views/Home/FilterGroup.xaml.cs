using System.Windows;

namespace WelvoTec.UI.Modules.Ribbon.Views.Home;

/// <summary>
/// Interaction logic for FilterGroup.xaml
/// </summary>
internal partial class FilterGroup : ActiproSoftware.Windows.Controls.Bars.RibbonGroup
{
    /// <summary>
    /// Home tab group whose content is defined in XAML.
    /// </summary>
    public FilterGroup()
    {
        InitializeComponent();
    }
}
