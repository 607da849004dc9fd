/*
 * A toolbar model that joins the exception grid and tree list toolbars and adds a command to show
 * an item in the call tree.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Interfaces;

interface IExceptionContextToolBarViewModel : IExceptionGridToolBarViewModel, ITreeListToolBarViewModel
{
    IRelayCommand ShowInCallTreeCommand { get; }
}
