/*
 * Tree list view model of the thread selector, exposing global and selector settings, refresh and
 * async filter commands, a search model and OnLoaded.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadSelectorViewModel : ITreeListViewModel
{
  IGlobalSettings GlobalSettings { get; }
  IThreadSelectorSettings SelectorSettings { get; }
  IRelayCommand RefreshCommand { get; }
  IAsyncRelayCommand FilterCommand { get; }
  IThreadSelectorSearchModel Search { get; }
  void OnLoaded();
}
