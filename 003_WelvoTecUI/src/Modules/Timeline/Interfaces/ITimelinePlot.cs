/*
 * Disposable timeline plot of a given type with an OxyPlot model and controller, theming and
 * invalidation.
 */
using WelvoTec.UI.Core.OxyPlot;
using OxyPlot;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelinePlot : IDisposable
{
  TimelinePlotType Type { get; }
  ExtendedPlotModel PlotModel { get; }
  PlotController PlotController { get; }
  void ApplyTheme(ITimelineTheme theme);
  void Invalidate();
}
