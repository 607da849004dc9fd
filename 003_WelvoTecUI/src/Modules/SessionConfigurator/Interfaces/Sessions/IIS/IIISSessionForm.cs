/*
 * Session form for IIS that adds an item selector, web options and an optional service timeout in
 * seconds.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

internal interface IIISSessionForm : ISessionForm
{
  IIISProfilableItemSelectorModel ProfilableItemSelector { get; }
  IWebOptionsViewModel WebOptions { get; }
  int? ServiceTimeoutSeconds { get; set; }
}
