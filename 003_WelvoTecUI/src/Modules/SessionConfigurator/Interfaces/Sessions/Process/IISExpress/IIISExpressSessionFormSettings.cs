/*
 * Settings for the IIS Express session form: process and web option settings plus bindable
 * collections of recent assembly paths, host config paths, environments and browser URLs.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IIISExpressSessionFormSettings : IProcessSessionFormSettings, IWebOptionsSettings
{
  BindableCollection<string> RecentApplicationAssemblyPaths { get; }
  BindableCollection<string> RecentApplicationHostConfigPaths { get; }
  BindableCollection<string> RecentEnvironments { get; }
  BindableCollection<string> RecentBrowserUrls { get; }
}
