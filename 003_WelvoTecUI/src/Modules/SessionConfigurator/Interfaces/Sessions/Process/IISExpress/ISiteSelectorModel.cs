/*
 * Disposable selector over sites. It refreshes asynchronously from an application host config
 * path, and SelectOrClear takes a site name as its key.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface ISiteSelectorModel : ISelectorModel<ISiteItem>, IDisposable
{
  Task<bool> RefreshAsync(string applicationHostConfigPath, CancellationToken cancellationToken = default);
  void SelectOrClear(string siteName);
  IAsyncRelayCommand RefreshCommand { get; }
}
