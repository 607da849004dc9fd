/*
 * One selectable site: its name and a read-only list of browser URL models.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface ISiteItem
{
  string SiteName { get; }
  IReadOnlyList<IBrowserUrlModel> BrowserUrls { get; }
}
