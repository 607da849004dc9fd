/*
 * An exception grid item tied to one call tree node, with a command and a method to show it in the
 * call tree.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Interfaces;

interface IExceptionContextItem : ISingleExceptionGridItem
{
    long NodeId { get; }

    void ShowInCallTree();

    IRelayCommand ShowInCallTreeCommand { get; }
}
