/*
 * Settings for the executable session form, adding bindable collections of recent executable
 * paths, arguments and working directories to the process settings.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;

internal interface IExecutableSessionFormSettings : IProcessSessionFormSettings
{
  BindableCollection<string> RecentExecutablePaths { get; }
  BindableCollection<string> RecentArguments { get; }
  BindableCollection<string> RecentWorkingDirectories { get; }
}
