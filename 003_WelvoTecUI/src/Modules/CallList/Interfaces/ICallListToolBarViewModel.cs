/*
 * Toolbar state for the call list: its settings, the available item factories and the selected
 * one, the search text with its search command, and a parameterless Reset.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CallList.Interfaces;

internal interface ICallListToolBarViewModel : ICallGridToolBarViewModel
{
    ICallListSettings Settings { get; }

    IList<ICallListItemFactory> ItemFactories { get; }

    ICallListItemFactory? SelectedItemFactory { get; set; }

    string? SearchText { get; set; }

    IRelayCommand SearchCommand { get; }

    void Reset();
}
