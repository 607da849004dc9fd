/*
 * Toolbar for the call-context list that exposes the selected row's Show in Call Tree command.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal class CallContextToolBarViewModel : CallGridToolBarViewModel, ICallContextToolBarViewModel
{
    protected override void OnSelectionChanged()
    {
        base.OnSelectionChanged();

        // The command depends on SelectedItem, so bindings are told to re-read it after each
        // selection change.
        OnPropertyChanged(nameof(ShowInCallTreeCommand));
    }

    public IRelayCommand ShowInCallTreeCommand
    {
        // Falls back to a disabled command when nothing is selected or the selection is not a
        // call-context item.
        get => (SelectedItem as ICallContextItem)?.ShowInCallTreeCommand ?? RelayCommands.Disabled;
    }
}
