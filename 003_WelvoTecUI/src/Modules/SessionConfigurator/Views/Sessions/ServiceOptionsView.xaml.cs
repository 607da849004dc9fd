/*
 * Options panel the converter creates for an IServiceSessionForm; it only loads XAML.
 */
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class ServiceOptionsView : UserControl
{
    public ServiceOptionsView()
    {
        InitializeComponent();
    }
}
