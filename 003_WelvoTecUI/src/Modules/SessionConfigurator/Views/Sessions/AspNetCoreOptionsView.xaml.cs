/*
 * Code-behind for the ASP.NET Core options panel; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class AspNetCoreOptionsView : UserControl
{
    public AspNetCoreOptionsView()
    {
        InitializeComponent();
    }
}
