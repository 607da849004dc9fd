/*
 * Grid item backed by a CallInfo, with a command and a matching method for viewing its call
 * contexts.
 */
using WelvoTec.Foundation.Data.Calls;
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallCallGridItem : ICallGridItem
{
    CallInfo CallInfo { get; }

    IRelayCommand ViewCallContextsCommand { get; }

    void ViewCallContexts();
}
