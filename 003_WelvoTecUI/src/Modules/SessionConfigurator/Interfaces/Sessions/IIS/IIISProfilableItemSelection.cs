/*
 * Holds a list of IIS item selectors and answers whether a site with an optional application path
 * is selected.
 */
using WelvoTec.Foundation.Session;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

internal interface IIISProfilableItemSelection
{
  IList<IISItemSelector> Selectors { get; }
  bool IsEmpty { get; }
  bool IsApplicationSelected(string siteName, string? applicationPath);
}
