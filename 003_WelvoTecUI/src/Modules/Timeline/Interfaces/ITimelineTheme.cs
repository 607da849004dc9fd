/*
 * OxyPlot colours for the timeline background, plot area border, axis titles, axis text and tick
 * lines.
 */
using OxyPlot;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineTheme
{
  OxyColor Background { get; }
  OxyColor PlotAreaBorderColor { get; }
  OxyColor AxisTitleColor { get; }
  OxyColor AxisTextColor { get; }
  OxyColor AxisTicklineColor { get; }
  OxyColor AxisMinorTicklineColor { get; }
}
