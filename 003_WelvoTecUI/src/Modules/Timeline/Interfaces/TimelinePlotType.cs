/*
 * Tells the overview plot apart from the main plot, as read through ITimelinePlot.Type.
 */
namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal enum TimelinePlotType
{
  Overview,
  Main
}
