/*
 * A tree list view model for exceptions that gives access to the grid column settings.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridViewModel : ITreeListViewModel
{
    IExceptionGridSettings Settings { get; }
}
