/*
 * Selector over server version items; SelectOrClear takes an install directory as its key.
 */
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IServerVersionSelectorModel : ISelectorModel<IServerVersionItem>
{
  void SelectOrClear(string installDirectory);
}
