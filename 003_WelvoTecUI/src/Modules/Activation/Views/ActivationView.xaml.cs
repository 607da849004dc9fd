/*
 * Code-behind for the activation dialog, which uses the injected view model as its binding source.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Activation.Interfaces;
using System;

namespace WelvoTec.UI.Modules.Activation.Views;

internal partial class ActivationView : DialogView
{
    public ActivationView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The container uses this constructor; chaining to this() loads the XAML before DataContext is
    /// set.
    /// </summary>
    public ActivationView(IActivationViewModel viewModel)
        : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);
        DataContext = viewModel;
    }
}
