/*
 * Toolbar view model for the exception-context list. It adds a Show in Call Tree command that
 * follows the current selection.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal class ExceptionContextToolBarViewModel : ExceptionGridToolBarViewModel, IExceptionContextToolBarViewModel
{
    protected override void OnSelectionChanged()
    {
        base.OnSelectionChanged();
        // ShowInCallTreeCommand is computed from SelectedItem and has no backing field, so
        // bindings only re-read it when this notification is raised.
        OnPropertyChanged(nameof(ShowInCallTreeCommand));
    }

    /// <summary>
    /// When nothing is selected, or the selection is not an exception-context item, this falls back
    /// to a command that cannot execute.
    /// </summary>
    public IRelayCommand ShowInCallTreeCommand => (SelectedItem as IExceptionContextItem)?.ShowInCallTreeCommand ?? RelayCommands.Disabled;
}
