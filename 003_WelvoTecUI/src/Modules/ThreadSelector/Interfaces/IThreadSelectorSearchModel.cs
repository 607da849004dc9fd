/*
 * Search model in which EnteredText is editable and nullable, while SearchedText is read-only and
 * non-null. It also has a search command, recent texts and Clear.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadSelectorSearchModel : IViewModel
{
  string? EnteredText { get; set; }
  string SearchedText { get; }
  IRelayCommand SearchCommand { get; }
  IBindableList<string> RecentSearchTexts { get; }
  void Clear();
}
