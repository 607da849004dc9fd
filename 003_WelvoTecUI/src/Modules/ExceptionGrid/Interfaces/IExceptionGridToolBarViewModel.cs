/*
 * Tool bar contract of the exception grid; adds nothing to ITreeListToolBarViewModel.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridToolBarViewModel : ITreeListToolBarViewModel
{
}
