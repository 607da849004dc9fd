/*
 * Code-behind for the shared web options panel; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions.Shared;

internal partial class WebOptionsView : UserControl
{
    public WebOptionsView()
    {
        InitializeComponent();
    }
}
