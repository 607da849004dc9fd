/*
 * A docking tool view model that hosts one call grid view model.
 */
using WelvoTec.UI.Core.Mvvm.Docking;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallGridToolViewModel : IToolViewModel
{
    ICallGridViewModel CallGrid { get; }
}
