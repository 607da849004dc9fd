/*
 * Process session form for launching an ASP.NET Core executable. Each of its editable text values
 * is a nullable string paired with a read-only list of recent values for the view to offer. It
 * also carries web options and two async commands for choosing the executable and the working
 * directory.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;

internal interface IAspNetCoreSessionForm : IProcessSessionForm
{
  string? ExecutablePath { get; set; }
  string? Arguments { get; set; }
  string? WorkingDirectory { get; set; }
  string? Environment { get; set; }
  string? ApplicationUrls { get; set; }
  IWebOptionsViewModel WebOptions { get; }
  IReadOnlyList<string> RecentExecutablePaths { get; }
  IReadOnlyList<string> RecentArguments { get; }
  IReadOnlyList<string> RecentWorkingDirectories { get; }
  IReadOnlyList<string> RecentEnvironments { get; }
  IReadOnlyList<string> RecentApplicationUrls { get; }
  IAsyncRelayCommand SelectExecutablePathCommand { get; }
  IAsyncRelayCommand SelectWorkingDirectoryCommand { get; }
}
