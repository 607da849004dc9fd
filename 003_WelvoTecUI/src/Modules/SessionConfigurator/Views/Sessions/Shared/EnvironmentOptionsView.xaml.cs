/*
 * Code-behind for the shared environment options panel; it only loads XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions.Shared;

internal partial class EnvironmentOptionsView : UserControl
{
    public EnvironmentOptionsView()
    {
        InitializeComponent();
    }
}
