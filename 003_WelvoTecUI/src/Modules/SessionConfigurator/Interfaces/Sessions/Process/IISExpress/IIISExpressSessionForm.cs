/*
 * Process session form for IIS Express. The assembly path is non-nullable, while the host config
 * path and the environment are nullable. Each is paired with recent values, and the two paths have
 * async commands for choosing them. The form composes separate models for the site, server
 * version, web options and flags. IsIISExpressInstalled is read-only.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IIISExpressSessionForm : IProcessSessionForm
{
  string ApplicationAssemblyPath { get; set; }
  string? ApplicationHostConfigPath { get; set; }
  string? Environment { get; set; }
  IReadOnlyList<string> RecentApplicationAssemblyPaths { get; }
  IReadOnlyList<string> RecentApplicationHostConfigPaths { get; }
  IReadOnlyList<string> RecentEnvironments { get; }
  IAsyncRelayCommand SelectApplicationAssemblyPathCommand { get; }
  IAsyncRelayCommand SelectApplicationHostConfigPathCommand { get; }
  ISiteSelectorModel SiteSelector { get; }
  IServerVersionSelectorModel ServerVersionSelector { get; }
  IWebOptionsViewModel WebOptions { get; }
  IIISExpressFlagsModel IISExpressFlags { get; }
  bool IsIISExpressInstalled { get; }
}
