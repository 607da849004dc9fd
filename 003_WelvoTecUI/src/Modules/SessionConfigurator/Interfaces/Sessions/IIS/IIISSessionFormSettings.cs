/*
 * Settings for the IIS session form: shared session and web option settings plus a bindable list
 * of recent browser URLs.
 */
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

internal interface IIISSessionFormSettings : ISessionFormSettings, IWebOptionsSettings
{
  BindableCollection<string> RecentBrowserUrls { get; }
}
