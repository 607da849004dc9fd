/*
 * Selector over browser info entries; SelectOrClear takes a canonical browser name as its key.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

internal interface IBrowserSelectorModel : ISelectorModel<IBrowserInfo>
{
  void SelectOrClear(string canonicalBrowserName);
}
