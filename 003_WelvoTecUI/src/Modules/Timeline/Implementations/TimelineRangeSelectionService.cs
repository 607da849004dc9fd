/*
 * Holds the time range shown as selected on the timeline and mirrors the time filter service:
 * while no drag is active, each filter change is converted to a range in seconds. A drag begins
 * with BeginSelection, which sets IsSelecting and returns a handle. Disposing the handle ends the
 * drag and either commits the dragged range to the filter service or, if the range is empty or
 * missing, restores the range from the current filter.
 */
using System;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Core.Helpers;
using System.Reactive.Linq;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Common;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal class TimelineRangeSelectionService : ObservableObject, ITimelineRangeSelectionService
	{
		private readonly ITimeFilterService timeFilterService;
		private Range<double>? selectedTime;
		private bool isSelecting;

		public TimelineRangeSelectionService(ITimeFilterService timeFilterService)
		{
			this.timeFilterService = timeFilterService ?? throw new ArgumentNullException(nameof(timeFilterService));

			timeFilterService
				.ObserveProperty(static s => s.TimeFilter)
				.Subscribe(OnTimeFilterChanged);
		}

		private void OnTimeFilterChanged(ITimeFilter? filter)
		{
			if (!IsSelecting)
				SetSelectedTime(filter);
		}

		private void SetSelectedTime(ITimeFilter? filter)
		{
			SelectedTime = filter is null
				? null
				: new Range<double>(filter.TimeRange.Begin.TotalSeconds, filter.TimeRange.End.TotalSeconds);
		}

		public Range<double>? SelectedTime
		{
			get => selectedTime;
			set => SetProperty(ref selectedTime, value);
		}

		public bool IsSelecting
		{
			get => isSelecting;
			private set => SetProperty(ref isSelecting, value);
		}

		public IDisposable BeginSelection()
		{
			// Only one selection can be open; a second begin while one is open throws.
			if (IsSelecting)
				throw new InvalidOperationException("Cannot begin new selection before previous selection has ended.");

			IsSelecting = true;
			return new DisposeAction(EndSelection);
		}

		private void EndSelection()
		{
			IsSelecting = false;
			if (SelectedTime.HasValue)
			{
				var r = SelectedTime.Value;
				var selectedTimeSpan = new Range<PreciseTimeSpan>(PreciseTimeSpan.FromSeconds(r.Begin), PreciseTimeSpan.FromSeconds(r.End));
				// A zero-width range, such as a click without movement (begin 3.0, end 3.0), is
				// not committed.
				if (selectedTimeSpan.End - selectedTimeSpan.Begin > PreciseTimeSpan.Zero)
				{
					timeFilterService.Select(selectedTimeSpan);
					return;
				}
			}

			SetSelectedTime(timeFilterService.TimeFilter);
		}
	}
}
