/*
 * Window view model of the shell, exposing docking, regions, running operations, license state and
 * an async command to upgrade the license.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Modules.Shell.Interfaces;

internal interface IShellViewModel : IWindowViewModel
{
  IDockingService DockingService { get; }
  IShellRegions ShellRegions { get; }
  IReadOnlyList<IProgressInfo> Operations { get; }
  bool IsFreeLicense { get; }
  bool IsCommercialUse { get; }
  IAsyncRelayCommand UpgradeLicenseCommand { get; }
}
