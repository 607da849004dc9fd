/*
 * Code-behind for the service process options panel; the constructor only loads XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class ServiceProcessOptionsView : UserControl
{
    public ServiceProcessOptionsView()
    {
        InitializeComponent();
    }
}
