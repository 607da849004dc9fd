/*
 * Web options for a session form: a browser selector, bindable lists of browser URLs and valid
 * base URLs, the chosen URL, and optional settings. ConfirmSessionStartAsync answers
 * asynchronously with a bool.
 */
using System.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

internal interface IWebOptionsViewModel : INotifyPropertyChanged
{
  IBrowserSelectorModel BrowserSelector { get; }
  IBindableList<IBrowserUrlModel> BrowserUrls { get; }
  IBindableList<string> ValidBaseUrls { get; }
  string? BrowserUrl { get; set; }
  IWebOptionsSettings? Settings { get; set; }
  Task<bool> ConfirmSessionStartAsync(CancellationToken cancellationToken = default);
}
