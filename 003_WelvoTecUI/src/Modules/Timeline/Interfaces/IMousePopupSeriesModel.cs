/*
 * Pairs a line series with its Y value formatted as text.
 */
using System.ComponentModel;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface IMousePopupSeriesModel : INotifyPropertyChanged
{
  LineSeries Series { get; }
  string FormattedY { get; }
}
