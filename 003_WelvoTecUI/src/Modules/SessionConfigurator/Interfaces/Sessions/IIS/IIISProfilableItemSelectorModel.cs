/*
 * Disposable owner of the IIS item tree root that refreshes, optionally from an earlier selection;
 * items report check changes through OnItemCheckedChanged, and listeners subscribe to
 * SelectionChanged.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

internal interface IIISProfilableItemSelectorModel : INotifyPropertyChanged, IDisposable
{
  IIISProfilableItem RootItem { get; }
  IAsyncRelayCommand RefreshCommand { get; }
  Task<bool> RefreshAsync(IIISProfilableItemSelection? selection = null, CancellationToken cancellationToken = default);
  void OnItemCheckedChanged(IIISProfilableItem item);
  event EventHandler? SelectionChanged;
}
