/*
 * Code-behind for the call list tool view. The parameterless constructor loads the XAML, and the
 * other constructor then also sets a required view model as the data context.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.CallList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Views;

/// <summary>
///   Interaction logic for CallListToolView.xaml
/// </summary>
internal partial class CallListToolView : ToolView
{
    public CallListToolView()
    {
        InitializeComponent();
    }


    public CallListToolView(ICallListToolViewModel viewModel)
        : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);
        DataContext = viewModel;
    }
}
