/*
 * Base for the timeline plots: it builds an OxyPlot model with a bottom session-time axis and two
 * left axes, elapsed time and exception count, plus a controller with every default input binding
 * removed. Axis settings that depend on outside state are wired through AddPlotDependency, which
 * subscribes to an observable, applies each value and redraws. Each subscription is kept in
 * Disposables, so Dispose releases them. Themes arrive through ApplyTheme, which lets subclasses
 * extend OnApplyTheme before one redraw.
 */
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.OxyPlot;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using OxyPlot.Axes;
using System;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal abstract class TimelinePlot : ITimelinePlot
	{
		private readonly IObservable<ProfilerTimeFormat> timeFormat;
		private readonly ITimelineRangeService rangeService;

		protected TimelinePlot(TimelinePlotType type, IObservable<ProfilerTimeFormat> timeFormat, ITimelineRangeService rangeService)
		{
			Type = type;
			this.timeFormat = timeFormat ?? throw new ArgumentNullException(nameof(timeFormat));
			this.rangeService = rangeService ?? throw new ArgumentNullException(nameof(rangeService));
			PlotModel = new ExtendedPlotModel();

			PlotController = new PlotController();
			// Clears OxyPlot's default mouse and key bindings, so the plot reacts only to commands
			// bound on this controller afterwards.
			PlotController.UnbindAll();
			// Configure subscribes to timeFormat and rangeService, so it must run after both
			// fields are assigned.
			Configure();
		}

		public TimelinePlotType Type { get; }
		public ExtendedPlotModel PlotModel { get; }
		public PlotController PlotController { get; }
		public IList<IDisposable> Disposables { get; } = new List<IDisposable>();

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (var disposable in Disposables)
					disposable.Dispose();
			}
		}

		public virtual void Invalidate()
		{
			PlotModel.InvalidatePlot(true);
		}

		/// <summary>
		/// Each emission runs the optional action first and then redraws, so the new value shows in
		/// the next render; the subscription lives until Dispose.
		/// </summary>
		protected void AddPlotDependency<T>(IObservable<T> dependency, Action<T> action = null)
		{
			IDisposable disposable = dependency
				.Subscribe(arg =>
				{
					action?.Invoke(arg);
					Invalidate();
				});
			Disposables.Add(disposable);
		}

		private void Configure()
		{
			CreateSessionTimeAxis();
			CreateElapsedTimeAxis();
			CreateExceptionThrowCountAxis();

			PlotModel.AxisTierDistance = 8;
			// Runs after all three axes exist, so every axis starts at 0; vertical axes are fixed
			// in place and get 10% headroom above their largest value.
			foreach (Axis axis in PlotModel.Axes)
			{
				axis.Minimum = 0;

				if (axis.IsVertical())
				{
					axis.AxisTitleDistance = PlotModel.AxisTierDistance + 4;
					axis.IsPanEnabled = false;
					axis.IsZoomEnabled = false;
					axis.MaximumPadding = 0.1;
				}
			}
		}

		private void CreateSessionTimeAxis()
		{
			LinearAxis sessionTimeAxis = new()
			{
				Key = TimelineAxisKeys.SessionTime,
				Position = AxisPosition.Bottom,
				AbsoluteMinimum = 0.0,
				LabelFormatter = static value => string.Format(Strings.TimeAxisLabelFormat, TimeSpan.FromSeconds(value)),
			};
			PlotModel.Axes.Add(sessionTimeAxis);

			AddPlotDependency(
				rangeService.ObserveProperty(static s => s.MaximumTime),
				maximumTime =>
				{
					sessionTimeAxis.Maximum = maximumTime;
					sessionTimeAxis.AbsoluteMaximum = maximumTime;
					// Zooming cannot go below a one-millisecond span, or below the whole duration
					// when that is shorter; e.g. maximumTime 0.0005 gives MinimumRange 0.0005.
					sessionTimeAxis.MinimumRange = Math.Min(maximumTime, 0.001);
				});
		}

		private void CreateElapsedTimeAxis()
		{
			LinearAxis axis = new ()
			{
				Key = TimelineAxisKeys.ElapsedTime,
				Position = AxisPosition.Left,
				Title = Strings.ElapsedTime,
			};
			PlotModel.Axes.Add(axis);

			AddPlotDependency(
				timeFormat,
				format => axis.LabelFormatter = TimelineFormatter.CreateElapsedTimeFormatter(format, axis));
		}

		private void CreateExceptionThrowCountAxis()
		{
			LinearAxis axis = new ()
			{
				Key = TimelineAxisKeys.ExceptionThrowCount,
				Position = AxisPosition.Left,
				Title = Strings.Exceptions,
				PositionTier = 1,
			};
			PlotModel.Axes.Add(axis);
		}

		public void ApplyTheme(ITimelineTheme theme)
		{
			ArgumentNullException.ThrowIfNull(theme);
			OnApplyTheme(theme);
			Invalidate();
		}

		protected virtual void OnApplyTheme(ITimelineTheme theme)
		{
			ArgumentNullException.ThrowIfNull(theme);

			PlotModel.Background = theme.Background;
			PlotModel.PlotAreaBorderColor = theme.PlotAreaBorderColor;

			foreach (var axis in PlotModel.Axes)
			{
				axis.TitleColor = theme.AxisTitleColor;
				axis.TextColor = theme.AxisTextColor;
				axis.TicklineColor = theme.AxisTicklineColor;
				axis.MinorTicklineColor = theme.AxisMinorTicklineColor;
			}
		}
	}
}
