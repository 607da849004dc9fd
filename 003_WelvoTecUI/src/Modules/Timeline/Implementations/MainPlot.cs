/*
 * Builds the main timeline plot. It binds mouse input to pan, zoom, the hover popup and time-range
 * selection, and keeps the session-time axis zoom in two-way sync with the shared range service.
 * ConfigureZoomSyncing sends range-service changes and axis changes through one guard flag, so
 * neither side's update echoes back to the other. Invalidate hides every axis that no visible XY
 * series uses, except the session-time axis. It then calls the base invalidation and rebuilds the
 * legend list from the visible series.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using OxyPlot.Series;
using Serilog;
using JetBrains.Annotations;
using OxyPlot.Axes;
using System.Reactive;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
    class MainPlot : TimelinePlot, IMainPlot
    {
        private readonly ITimelineRangeService rangeService;
        private readonly ITimelineRangeSelectionService rangeSelectionService;
        /// <summary>
        /// Holds the series shown in the legend. It is cleared and refilled on every Invalidate
        /// call and exposed as LegendSeries.
        /// </summary>
        private readonly BindableCollection<Series> legendSeries = [];

        public MainPlot(
            IObservable<ProfilerTimeFormat> timeFormat,
            ITimelineRangeService rangeService,
            ITimelineRangeSelectionService rangeSelectionService,
            IMousePopupModel mousePopupModel)
            : base(TimelinePlotType.Main, timeFormat, rangeService)
        {
            this.rangeService = rangeService ?? throw new ArgumentNullException(nameof(rangeService));
            this.rangeSelectionService = rangeSelectionService ?? throw new ArgumentNullException(nameof(rangeSelectionService));
            this.MousePopupModel = mousePopupModel ?? throw new ArgumentNullException(nameof(mousePopupModel));

            // Runs last so that the services and popup model used by the mouse bindings are
            // already assigned.
            Configure();
        }

        public IMousePopupModel MousePopupModel { get; }

        public IList<Series> LegendSeries => legendSeries;

        private void Configure()
        {
            PlotModel.Padding = new OxyThickness(0, 5, 0, 0);

            // Zoom syncing
            ConfigureZoomSyncing();

            // Normal pan
            PlotController.BindMouseDown(OxyMouseButton.Right, OxyPlot.PlotCommands.PanAt);

            // Zoom
            PlotController.BindMouseWheel(PlotCommands.ZoomWheel);

            // Rectangle zoom
            PlotController.BindMouseDown(OxyMouseButton.Middle, PlotCommands.ZoomRectangle);

            // Mouse popup
            PlotController.BindMouseEnter(TimelinePlotCommands.MousePopup(MousePopupModel));

            // Time range selection
            PlotController.BindMouseDown(OxyMouseButton.Left, TimelinePlotCommands.SelectTimeRange(rangeSelectionService));
        }

        private void ConfigureZoomSyncing()
        {
            var axis = PlotModel.GetAxis(TimelineAxisKeys.SessionTime);
            // Shared by both handlers below. While it is true, a change that one handler causes on
            // the other side is dropped instead of being written back.
            var isSyncing = false;

            Disposables.Add(rangeService.ObservePropertyChanged().Subscribe(args =>
            {
                Sync(() =>
                {
                    // ReSharper disable once PossiblyMistakenUseOfNullableType
                    axis.Zoom(rangeService.ZoomBeginTime ?? 0, rangeService.ZoomEndTime ?? rangeService.MaximumTime);
                    PlotModel.InvalidatePlot(false);
                });
            }));

            axis.AxisChanged += (s, e) => Sync(() =>
            {
                // An edge sitting at the axis's absolute limit is stored as null. With limits 0
                // and 10, zooming to 2..5 stores 2 and 5, while 0..5 stores null and 5.
                rangeService.ZoomBeginTime = axis.ActualMinimum != axis.AbsoluteMinimum ? (double?)axis.ActualMinimum : null;
                rangeService.ZoomEndTime = axis.ActualMaximum != axis.AbsoluteMaximum ? (double?)axis.ActualMaximum : null;
            });

            return;

            void Sync(Action action)
            {
                if (!isSyncing)
                {
                    isSyncing = true;
                    action();
                    isSyncing = false;
                }
            }
        }

        public override void Invalidate()
        {
            var series = PlotModel.Series.OfType<XYAxisSeries>().Where(s => s.IsVisible).ToArray();
            // Null keys are dropped, so an axis whose key is null is always hidden.
            var axisKeys = series.Select(s => s.XAxisKey).Concat(series.Select(s => s.YAxisKey)).Where(key => key != null).ToHashSet();
            // The session-time axis stays visible even when no visible series references it.
            axisKeys.Add(TimelineAxisKeys.SessionTime);

            foreach (var axis in PlotModel.Axes)
            {
                axis.IsAxisVisible = axisKeys.Contains(axis.Key);
            }

            base.Invalidate();

            using (legendSeries.DeferNotifications())
            {
                legendSeries.Clear();
                // Every visible series is listed here, not only the XY series used for axis
                // visibility above.
                legendSeries.AddRange(PlotModel.Series.Where(s => s.IsVisible));
            }
        }
    }
}
