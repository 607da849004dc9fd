/*
 * Code-behind for the call context tool view. The parameterized constructor loads the XAML first
 * and then sets the given view model as DataContext.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.CallContext.Interfaces;

namespace WelvoTec.UI.Modules.CallContext.Views;

internal partial class CallContextToolView : ToolView
{
    public CallContextToolView()
    {
        InitializeComponent();
    }

    public CallContextToolView(ICallContextToolViewModel viewModel)
        : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);
        DataContext = viewModel;
    }
}
