/*
 * Disposable selector over services that refreshes asynchronously, reports success as a bool, and
 * takes a service name for SelectOrClear.
 */
using System.Windows.Input;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

internal interface IServiceSelectorModel : ISelectorModel<IServiceItem>, IDisposable
{
  Task<bool> RefreshAsync(CancellationToken cancellationToken = default);
  void SelectOrClear(string serviceName);
  ICommand RefreshCommand { get; }
}
