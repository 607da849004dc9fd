/*
 * Places a border over the plot area to mark the selected time range. A change to any of its three
 * dependency properties, and each render of the bound plot model, calls UpdateSelectionBorder.
 * That method maps the range's begin and end through the session-time axis to screen x values,
 * clips them to the plot area and thins the border on any clipped side. The border is hidden when
 * there is no model, no selection or no session-time axis, or when the range lies horizontally
 * outside the plot.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OxyPlot;
using WelvoTec.UI.Core.OxyPlot;
using WelvoTec.UI.Modules.Timeline.Implementations;
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for TimelineRangeSelectionOverlay.xaml
    /// </summary>
    partial class TimelineRangeSelectionOverlay : global::System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The bound plot model. Its Rendered event triggers a redraw, because zooming moves the
        /// same time range to a new screen position.
        /// </summary>
        public static readonly DependencyProperty PlotModelProperty =
            DependencyProperty.Register(nameof(PlotModel), typeof(ExtendedPlotModel), typeof(TimelineRangeSelectionOverlay),
                new PropertyMetadata(null, PlotModelChanged));

        /// <summary>
        /// Selected time in session-axis units. Null hides the border.
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty =
            DependencyProperty.Register(nameof(SelectedTime), typeof(Range<double>?), typeof(TimelineRangeSelectionOverlay),
                new PropertyMetadata(null, SelectedTimeChanged));

        /// <summary>
        /// Width of the left and right border lines before clipping at the plot edges. The default
        /// is 1.0.
        /// </summary>
        public static readonly DependencyProperty SelectionBorderThicknessProperty =
            DependencyProperty.Register(nameof(SelectionBorderThickness), typeof(double), typeof(TimelineRangeSelectionOverlay),
                new PropertyMetadata(1.0, SelectionBorderThicknessChanged));

        public TimelineRangeSelectionOverlay()
        {
            this.InitializeComponent();
        }

        public ExtendedPlotModel? PlotModel
        {
            get => (ExtendedPlotModel?)GetValue(PlotModelProperty);
            set => SetValue(PlotModelProperty, value);
        }

        private static void PlotModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var overlay = (TimelineRangeSelectionOverlay)d;

            // The handler moves from the old model to the new one through the weak event manager,
            // so the plot model holds no strong reference to the overlay.
            if (e.OldValue is ExtendedPlotModel ov)
            {
                System.Windows.WeakEventManager<ExtendedPlotModel, EventArgs>.RemoveHandler(ov, nameof(ExtendedPlotModel.Rendered), overlay.PlotModel_Rendered);
            }

            if (e.NewValue is ExtendedPlotModel nv)
            {
                System.Windows.WeakEventManager<ExtendedPlotModel, EventArgs>.AddHandler(nv, nameof(ExtendedPlotModel.Rendered), overlay.PlotModel_Rendered);
            }

            // Redraws at once, so the border matches the new model without waiting for its next
            // render.
            overlay.UpdateSelectionBorder();
        }

        private void PlotModel_Rendered(object? sender, EventArgs e) => UpdateSelectionBorder();

        public Range<double>? SelectedTime
        {
            get => (Range<double>?)GetValue(SelectedTimeProperty);
            set => SetValue(SelectedTimeProperty, value);
        }

        private static void SelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var overlay = (TimelineRangeSelectionOverlay)d;
            overlay.UpdateSelectionBorder();
        }

        public double SelectionBorderThickness
        {
            get => (double)GetValue(SelectionBorderThicknessProperty);
            set => SetValue(SelectionBorderThicknessProperty, value);
        }

        private static void SelectionBorderThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var overlay = (TimelineRangeSelectionOverlay)d;
            overlay.UpdateSelectionBorder();
        }

        private void UpdateSelectionBorder()
        {
            var plotModel = PlotModel;
            var selectedTime = SelectedTime;

            if (plotModel != null && selectedTime != null)
            {
                // A null result leaves the border hidden below.
                var sessionAxis = plotModel.GetAxisOrDefault(TimelineAxisKeys.SessionTime, null);

                if (sessionAxis != null)
                {
                    var plotArea = plotModel.PlotArea;
                    var x1 = sessionAxis.Transform(selectedTime.Value.Begin);
                    var x2 = sessionAxis.Transform(selectedTime.Value.End);

                    // The range must overlap the plot area horizontally. A range ending exactly at
                    // the left edge, or starting exactly at the right edge, counts as outside.
                    if (x2 > plotArea.Left && x1 < plotArea.Right)
                    {
                        var borderThickness = SelectionBorderThickness;

                        double leftBorderVisibleWidth;
                        double rightBorderVisibleWidth;

                        if (x1 < plotArea.Left)
                        {
                            // Thins the left line by how far the range begins before the edge.
                            // With thickness 2, x1 one unit left of plotArea.Left leaves 1
                            // visible, and ten units left leaves 0.
                            leftBorderVisibleWidth = Math.Max(0, borderThickness - (plotArea.Left - x1));
                            x1 = plotArea.Left;
                        }
                        else
                        {
                            leftBorderVisibleWidth = borderThickness;
                        }

                        if (x2 > plotArea.Right)
                        {
                            // Applies the same clipping on the right: the line loses as much width
                            // as x2 reaches past plotArea.Right, down to 0.
                            rightBorderVisibleWidth = Math.Max(0, borderThickness - (x2 - plotArea.Right));
                            x2 = plotArea.Right;
                        }
                        else
                        {
                            rightBorderVisibleWidth = borderThickness;
                        }

                        Canvas.SetLeft(selectionBorder, x1);
                        Canvas.SetTop(selectionBorder, plotArea.Top);
                        // The width follows the clipped x range and the height is the full plot
                        // area height, so the border spans the plot from top to bottom.
                        selectionBorder.Width = x2 - x1;
                        selectionBorder.Height = plotArea.Height;
                        selectionBorder.BorderThickness = new Thickness(leftBorderVisibleWidth, 0, rightBorderVisibleWidth, 0);
                        selectionBorder.Visibility = Visibility.Visible;

                        return;
                    }
                }
            }

            // Reached by every path that did not position the border above.
            selectionBorder.Visibility = Visibility.Hidden;
        }
    }
}
