/*
 * Presents the timeline as a dockable tool window. Its view model passes the timeline settings,
 * commands, and the range, range selection, info, item and plot services to the view unchanged.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.Timeline.Interfaces;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class TimelineViewModel : ToolViewModel, ITimelineViewModel {
	/// <summary>
	/// All seven dependencies are required, and any null argument throws ArgumentNullException
	/// before the docking defaults are set.
	/// </summary>
	public TimelineViewModel(ITimelineSettings timelineSettings, ITimelineCommands timelineCommands, ITimelineRangeService rangeService, ITimelineRangeSelectionService rangeSelectionService, ITimelineInfoService infoService, ITimelineItemService itemService, ITimelinePlotService plotService) {
		TimelineSettings = timelineSettings ?? throw new ArgumentNullException(nameof(timelineSettings));
		TimelineCommands = timelineCommands ?? throw new ArgumentNullException(nameof(timelineCommands));
		RangeService = rangeService ?? throw new ArgumentNullException(nameof(rangeService));
		RangeSelectionService = rangeSelectionService ?? throw new ArgumentNullException(nameof(rangeSelectionService));
		InfoService = infoService ?? throw new ArgumentNullException(nameof(infoService));
		ItemService = itemService ?? throw new ArgumentNullException(nameof(itemService));
		PlotService = plotService ?? throw new ArgumentNullException(nameof(plotService));

		// The window defaults to the top side, starts docked and open by default, and uses the
		// fixed identifier "Timeline" with a localized title.
		DefaultDockSide = ActiproSoftware.Windows.Controls.Side.Top;
		DockState = ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Docked;
		SerializationId = "Timeline";
		Title = Strings.Timeline;
		IsOpenByDefault = true;
	}

	#region ITimelineViewModel

	public ITimelineSettings TimelineSettings { get; }

	public ITimelineCommands TimelineCommands { get; }

	public ITimelineRangeService RangeService { get; }

	public ITimelineRangeSelectionService RangeSelectionService { get; }

	public ITimelineInfoService InfoService { get; }

	public ITimelineItemService ItemService { get; }

	public ITimelinePlotService PlotService { get; }

	#endregion
}
