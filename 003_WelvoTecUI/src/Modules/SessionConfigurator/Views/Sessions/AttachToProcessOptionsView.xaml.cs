/*
 * Options panel for attaching to a process, created by SessionFormToOptionsViewConverter; its
 * constructor only loads its XAML.
 */
using System.Windows.Controls;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions;

internal partial class AttachToProcessOptionsView : UserControl
{
    public AttachToProcessOptionsView()
    {
        InitializeComponent();
    }
}
