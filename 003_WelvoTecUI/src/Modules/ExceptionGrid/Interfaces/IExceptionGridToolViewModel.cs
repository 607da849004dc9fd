/*
 * A tool view model that hosts an exception grid view model.
 */
using WelvoTec.UI.Core.Mvvm.Docking;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridToolViewModel : IToolViewModel
{
    IExceptionGridViewModel ExceptionGrid { get; }
}
