/*
 * Notifying model for a mouse popup over a plot. It has settable visibility flags, a read-only
 * position, plot area, times and per-series entries, and an Update method taking a plot model and
 * a screen point.
 */
using System.ComponentModel;
using OxyPlot;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface IMousePopupModel : INotifyPropertyChanged
{
  bool IsCursorLineVisible { get; set; }
  bool IsPopupOpen { get; set; }
  ScreenPoint MousePosition { get; }
  OxyRect PlotArea { get; }
  TimeSpan TimeSinceSessionStart { get; }
  DateTimeOffset? AbsoluteTime { get; }
  IReadOnlyList<IMousePopupSeriesModel> Series { get; }
  void Update(PlotModel plotModel, ScreenPoint mousePosition);
}
