/*
 * Notifying layout settings for the timeline: legend width, overview plot height, and item
 * selector width and height.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineSettings : INotifyPropertyChanged
{
  double LegendWidth { get; set; }
  double OverviewPlotHeight { get; set; }
  double ItemSelectorWidth { get; set; }
  double ItemSelectorHeight { get; set; }
}
