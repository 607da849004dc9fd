/*
 * Tool view model of the timeline that gathers its settings, commands, and the range, range
 * selection, info, item and plot services.
 */
using WelvoTec.UI.Core.Mvvm.Docking;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineViewModel : IToolViewModel
{
  ITimelineSettings TimelineSettings { get; }
  ITimelineCommands TimelineCommands { get; }
  ITimelineRangeService RangeService { get; }
  ITimelineRangeSelectionService RangeSelectionService { get; }
  ITimelineInfoService InfoService { get; }
  ITimelineItemService ItemService { get; }
  ITimelinePlotService PlotService { get; }
}
