/*
 * Process session form for a plain executable: nullable path, arguments and working directory,
 * each with read-only recent values, plus commands to choose the path and the directory.
 */
using System.Windows.Input;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;

internal interface IExecutableSessionForm : IProcessSessionForm
{
  string? ExecutablePath { get; set; }
  string? Arguments { get; set; }
  string? WorkingDirectory { get; set; }
  IReadOnlyList<string> RecentExecutablePaths { get; }
  IReadOnlyList<string> RecentArguments { get; }
  IReadOnlyList<string> RecentWorkingDirectories { get; }
  ICommand SelectExecutablePathCommand { get; }
  ICommand SelectWorkingDirectoryCommand { get; }
}
