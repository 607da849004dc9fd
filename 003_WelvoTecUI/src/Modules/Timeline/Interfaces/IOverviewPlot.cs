/*
 * Overview plot of the timeline, with no members beyond ITimelinePlot.
 */
namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface IOverviewPlot : ITimelinePlot
{
}
