/*
 * Call tree toolbar with its settings and two commands, one for expanding expensive calls
 * asynchronously and one for viewing subtree methods.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeToolBarViewModel : ICallGridToolBarViewModel
{
    ICallTreeSettings Settings { get; }

    IAsyncRelayCommand ExpandExpensiveCallsCommand { get; }

    IRelayCommand ViewSubtreeMethodsCommand { get; }
}
