/*
 * Gives the overview plot, the main plot and a read-only list of plots.
 */
namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelinePlotService
{
  IOverviewPlot OverviewPlot { get; }
  IMainPlot MainPlot { get; }
  IReadOnlyList<ITimelinePlot> Plots { get; }
}
