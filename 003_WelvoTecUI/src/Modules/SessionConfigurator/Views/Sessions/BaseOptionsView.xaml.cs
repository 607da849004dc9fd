/*
 * Code-behind for the base options panel; it only loads XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class BaseOptionsView : UserControl
{
    public BaseOptionsView()
    {
        InitializeComponent();
    }
}
