/*
 * Adds a bindable default dock side to the docking view model state.
 */
using ActiproSoftware.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace WelvoTec.UI.Core.Mvvm.Docking;

internal abstract partial class ToolViewModel : DockingViewModel, IToolViewModel
{
    [ObservableProperty]
    private Side defaultDockSide;
}
