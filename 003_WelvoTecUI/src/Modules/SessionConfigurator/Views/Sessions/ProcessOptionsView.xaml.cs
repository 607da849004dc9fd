/*
 * Code-behind for the process options panel; its constructor only loads XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class ProcessOptionsView : UserControl
{
    public ProcessOptionsView()
    {
        InitializeComponent();
    }
}
