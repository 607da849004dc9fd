/*
 * Settings behind the ASP.NET Core session form: process and web option settings plus a bindable
 * collection of recent values for each text field and for browser URLs. Unlike the form's
 * read-only recent lists, these are BindableCollection instances.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;

internal interface IAspNetCoreSessionFormSettings : IProcessSessionFormSettings, IWebOptionsSettings
{
  BindableCollection<string> RecentExecutablePaths { get; }
  BindableCollection<string> RecentArguments { get; }
  BindableCollection<string> RecentWorkingDirectories { get; }
  BindableCollection<string> RecentEnvironments { get; }
  BindableCollection<string> RecentApplicationUrls { get; }
  BindableCollection<string> RecentBrowserUrls { get; }
}
