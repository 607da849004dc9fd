/*
 * Options panel shown for an IIISSessionForm; its constructor only loads the XAML.
 */
using System.Windows.Controls;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class IISOptionsView : UserControl
{
    public IISOptionsView()
    {
        InitializeComponent();
    }
}
