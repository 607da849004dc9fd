/*
 * Code-behind for the profiling filters dialog. The view-model constructor loads the XAML through
 * this() before setting DataContext, and DialogView_Loaded puts focus in filtersTextBox.
 */
using System.Windows;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views;

/// <summary>Interaction logic for ProfilingFiltersView.xaml</summary>
partial class ProfilingFiltersView : DialogView
{
    public ProfilingFiltersView()
    {
        InitializeComponent();
    }

    public ProfilingFiltersView(IProfilingFiltersViewModel viewModel) : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);

        DataContext = viewModel;
    }

    void DialogView_Loaded(object sender, RoutedEventArgs e)
    {
        // Focus goes to the filter box so typing works at once.
        filtersTextBox.Focus();
    }
}
