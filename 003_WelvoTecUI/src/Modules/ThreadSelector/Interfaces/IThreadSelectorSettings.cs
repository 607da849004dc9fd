/*
 * Notifying settings for the thread selector: four column widths as doubles and a bindable
 * collection of recent search texts.
 */
using System.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadSelectorSettings : INotifyPropertyChanged
{
  double NameColumnWidth { get; set; }
  double IdColumnWidth { get; set; }
  double SelectedTimeColumnWidth { get; set; }
  double TotalTimeColumnWidth { get; set; }
  BindableCollection<string> RecentSearchTexts { get; }
}
