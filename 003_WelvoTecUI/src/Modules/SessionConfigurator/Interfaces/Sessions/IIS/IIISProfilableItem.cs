/*
 * Contract for a node in a checkable tree of IIS items that holds a settable reference back to its
 * selector model. IsChecked is a nullable bool, so it has three possible values. GetSelection and
 * SetSelection exchange state through a selection object the caller supplies.
 */
using System.ComponentModel;
using System.Windows;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

internal interface IIISProfilableItem : INotifyPropertyChanged
{
  IIISProfilableItemSelectorModel? Selector { get; set; }
  string Name { get; }
  ResourceKey Icon { get; }
  bool? IsChecked { get; set; }
  bool IsExpanded { get; set; }
  IReadOnlyList<IIISProfilableItem> Items { get; }
  void GetSelection(IIISProfilableItemSelection selection);
  void SetSelection(IIISProfilableItemSelection selection);
  IEnumerable<IBrowserUrlModel> GetBrowserUrls();
}
