/*
 * Bindable list of IIS Express flag options, with methods to read the selected options as one
 * flags value and to set them from one.
 */
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IIISExpressFlagsModel
{
  IBindableList<IOption<IISExpressSessionFlags>> Items { get; }
  IISExpressSessionFlags GetSelectedFlags();
  void SetSelectedFlags(IISExpressSessionFlags flags);
}
