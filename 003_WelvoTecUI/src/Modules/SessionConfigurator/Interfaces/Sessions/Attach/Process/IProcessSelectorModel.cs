/*
 * Contract for a disposable view model that exposes a process tree through RootItem, with search
 * text, sort order and commands. RefreshAsync reports success as a bool, and selected process ids
 * are read as an array and written from any sequence.
 */
using System.ComponentModel;
using System.Windows.Input;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

internal interface IProcessSelectorModel : INotifyPropertyChanged, IDisposable
{
  IProcessItem RootItem { get; }
  string? SearchText { get; set; }
  ICommand SearchCommand { get; }
  ICommand RefreshCommand { get; }
  IBindableList<SortDescription> SortDescriptions { get; }
  Task<bool> RefreshAsync(CancellationToken cancellationToken = default);
  int[] GetSelectedProcessIds();
  void SetSelectedProcessIds(IEnumerable<int> processIds);
}
