/*
 * Options panel the converter creates for an IIISExpressSessionForm; its constructor only loads
 * XAML.
 */
using System.Windows.Controls;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class IISExpressOptionsView : UserControl
{
    public IISExpressOptionsView()
    {
        InitializeComponent();
    }
}
