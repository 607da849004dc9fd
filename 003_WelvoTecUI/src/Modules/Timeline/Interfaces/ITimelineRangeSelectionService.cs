/*
 * A nullable selected time range of doubles; BeginSelection returns a disposable, and IsSelecting
 * is read-only.
 */
using System.ComponentModel;
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineRangeSelectionService : INotifyPropertyChanged
{
  Range<double>? SelectedTime { get; set; }
  bool IsSelecting { get; }
  IDisposable BeginSelection();
}
