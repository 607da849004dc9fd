/*
 * An exception list toolbar model that joins the grid and tree list toolbars and adds settings
 * with recent searches, an optional search text, a search command and a reset.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Interfaces;

interface IExceptionListToolBarViewModel : IExceptionGridToolBarViewModel, ITreeListToolBarViewModel
{
    IExceptionListSettings Settings { get; }
    string? SearchText { get; set; }

    IRelayCommand SearchCommand { get; }
    void Reset();
}
