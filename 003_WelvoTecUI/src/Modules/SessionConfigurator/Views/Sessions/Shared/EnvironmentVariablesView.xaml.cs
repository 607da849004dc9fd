/*
 * Dialog for editing environment variables: the injected constructor sets the view model as
 * DataContext, and once the dialog loads, the handler moves keyboard focus to the variables text
 * box.
 */
using System.Windows;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

// ReSharper disable UnusedVariable

namespace WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions.Shared;

internal partial class EnvironmentVariablesView : DialogView
{
    public EnvironmentVariablesView()
    {
        InitializeComponent();
    }

    public EnvironmentVariablesView(IEnvironmentVariablesViewModel viewModel) : this()
    {
        DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    private void DialogView_Loaded(object sender, RoutedEventArgs e)
    {
        environmentVariablesTextBox.Focus();
    }
}
