/*
 * Turns a mouse drag across the plot area into a selected time range. Started checks that no other
 * selection is running and that the press lands inside a non-empty plot area, then records the
 * start time from the session-time axis and opens a selection on the service. Delta and Completed
 * write the ordered range to SelectedTime, and Completed also disposes the selection handle. While
 * a drag is active, each render re-applies the last mouse position, so the range follows axis
 * changes.
 */
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.OxyPlot;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using WelvoTec.Shared;
using OxyPlot;
using OxyPlot.Axes;
using System;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal class TimelineRangeSelectionManipulator : MouseManipulator
	{
		private readonly ITimelineRangeSelectionService selectionService;
		private Axis? sessionTimeAxis;
		private double startTime;
		private ScreenPoint currentPosition;
		private IDisposable? selection;

		public TimelineRangeSelectionManipulator(IPlotView plotView, ITimelineRangeSelectionService selectionService)
			: base(plotView)
		{
			this.selectionService = selectionService ?? throw new ArgumentNullException(nameof(selectionService));
		}

		private ExtendedPlotModel? PlotModel => PlotView.ActualModel as ExtendedPlotModel;

		/// <summary>
		/// When true, the compiler treats sessionTimeAxis and selection as non-null; Started
		/// assigns the axis before selection becomes non-null.
		/// </summary>
		[MemberNotNullWhen(true, nameof(sessionTimeAxis))]
		[MemberNotNullWhen(true, nameof(selection))]
		private bool IsStarted => selection != null;

		public override void Started(OxyMouseEventArgs e)
		{
			base.Started(e);

			if (selectionService.IsSelecting || PlotModel is null || PlotModel.PlotArea.Width == 0 || !PlotModel.PlotArea.Contains(e.Position))
				return;

			sessionTimeAxis = PlotModel.GetAxis(TimelineAxisKeys.SessionTime);
			startTime = GetTimeFromPosition(e.Position.X);
			// An infinite time from the inverse transform ends here, before the Rendered handler
			// or the selection are attached.
			if (double.IsInfinity(startTime))
				return;

			PlotModel.Rendered += PlotModel_Rendered;
			selection = selectionService.BeginSelection();
			UpdateSelectedTimeRange(e.Position);
		}

		private void PlotModel_Rendered(object? sender, EventArgs e)
		{
			if (IsStarted is true)
				UpdateSelectedTimeRange(currentPosition);
		}

		public override void Delta(OxyMouseEventArgs e)
		{
			base.Delta(e);

			if (IsStarted is true)
				UpdateSelectedTimeRange(e.Position);
		}

		public override void Completed(OxyMouseEventArgs e)
		{
			base.Completed(e);

			if (IsStarted is not true)
				return;

			if (PlotModel is not null)
				PlotModel.Rendered -= PlotModel_Rendered;
			UpdateSelectedTimeRange(e.Position);
			selection?.Dispose();
		}

		private double GetTimeFromPosition(double x)
		{
			if (sessionTimeAxis is null)
				throw new InvalidOperationException($"{nameof(sessionTimeAxis)} is null.");

			return sessionTimeAxis.InverseTransform(x);
		}

		private void UpdateSelectedTimeRange(ScreenPoint position)
		{
			if (PlotModel is null)
				throw new InvalidOperationException($"{nameof(PlotModel)} is null.");

			currentPosition = position;
			var plotArea = PlotModel.PlotArea;
			// Clamping keeps the range inside the visible axis span when the pointer leaves the
			// plot; e.g. start 5 s, pointer dragged left to 2 s gives (2, 5).
			double x = position.X.Constrain(plotArea.Left, plotArea.Right);
			double currentTime = GetTimeFromPosition(x);
			if (double.IsInfinity(currentTime))
				return;

			(double begin, double end) = startTime <= currentTime
				? (startTime, currentTime)
				: (currentTime, startTime);
			selectionService.SelectedTime = new Range<double>(begin, end);
		}
	}
}
