/*
 * Options panel that SessionFormToOptionsViewConverter creates for an IExecutableSessionForm; its
 * constructor only loads the XAML.
 */
using System.Windows.Controls;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class ExecutableOptionsView : UserControl
{
    public ExecutableOptionsView()
    {
        InitializeComponent();
    }
}
