/*
 * Code-behind for the session configurator dialog: the parameterless constructor loads the XAML,
 * and the injected constructor then sets the view model as DataContext.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views;

internal partial class SessionConfiguratorView : DialogView
{
    public SessionConfiguratorView()
    {
        InitializeComponent();
    }

    public SessionConfiguratorView(ISessionConfiguratorViewModel viewModel) : this()
    {
        // A null view model is rejected before any binding sees it.
        DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }
}
