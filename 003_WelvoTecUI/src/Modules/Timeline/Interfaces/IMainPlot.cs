/*
 * Timeline plot that adds a list of legend series and a mouse popup model.
 */
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface IMainPlot : ITimelinePlot
{
  IList<Series> LegendSeries { get; }
  IMousePopupModel MousePopupModel { get; }
}
