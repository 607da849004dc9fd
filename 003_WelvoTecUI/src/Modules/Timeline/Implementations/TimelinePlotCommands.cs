/*
 * Factory methods that wrap a popup model or a range-selection service in OxyPlot view commands.
 * When triggered, each command attaches a new manipulator to the controller: a hover manipulator
 * for the popup, or a mouse manipulator for drag selection.
 */
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using System;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal static class TimelinePlotCommands
	{
		public static IViewCommand<OxyMouseEventArgs> MousePopup(IMousePopupModel popupModel)
		{
			ArgumentNullException.ThrowIfNull(popupModel);

			return new DelegatePlotCommand<OxyMouseEventArgs>((view, controller, args) =>
			{
				controller.AddHoverManipulator(view, new MousePopupManipulator(view, popupModel), args);
			});
		}

		public static IViewCommand<OxyMouseDownEventArgs> SelectTimeRange(ITimelineRangeSelectionService selectionService)
		{
			ArgumentNullException.ThrowIfNull(selectionService);

			return new DelegatePlotCommand<OxyMouseDownEventArgs>((view, controller, args) =>
			{
				controller.AddMouseManipulator(view, new TimelineRangeSelectionManipulator(view, selectionService), args);
			});
		}
	}
}
