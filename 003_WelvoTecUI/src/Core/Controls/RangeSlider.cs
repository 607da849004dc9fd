/*
 * A WPF templated control for choosing a sub-range [RangeStart, RangeEnd] inside [Minimum,
 * Maximum] by dragging thumbs, clicking the track or turning the mouse wheel. A null RangeStart or
 * RangeEnd means the end is docked to Minimum or Maximum, and ActualRangeStart and ActualRangeEnd
 * resolve that. Property-changed callbacks re-coerce dependent values in a fixed order and then
 * call ArrangeParts, which maps values to horizontal canvas positions between the two end thumbs.
 * A drag snapshots the range and the pointer value when it starts, and each later delta is
 * measured against that snapshot until the drag ends. SetRange is the shared path that shifts a
 * moved range back into bounds and turns ends that reach the bounds into null or into the bound
 * value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Controls
{
    /// <summary>
    /// Every part is fetched with "as" and null-checked wherever it is used, so a template may
    /// leave out any of them and the matching feature simply does nothing.
    /// </summary>
    [TemplatePart(Name = PART_Canvas, Type = typeof(Canvas))]
    [TemplatePart(Name = PART_ContentPresenter, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = PART_BeforeRangeArea, Type = typeof(Border))]
    [TemplatePart(Name = PART_AfterRangeArea, Type = typeof(Border))]
    [TemplatePart(Name = PART_StartThumb, Type = typeof(Thumb))]
    [TemplatePart(Name = PART_CenterThumb, Type = typeof(Thumb))]
    [TemplatePart(Name = PART_EndThumb, Type = typeof(Thumb))]
    internal class RangeSlider : ContentControl
    {
        /// <summary>
        /// The default style key makes the theme's style for this type supply the template with
        /// these parts, and IsTabStop defaults to false so the control itself takes no keyboard
        /// focus stop.
        /// </summary>
        static RangeSlider()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RangeSlider), new FrameworkPropertyMetadata(typeof(RangeSlider)));
            IsTabStopProperty.OverrideMetadata(typeof(RangeSlider), new FrameworkPropertyMetadata(false));
        }

        /// <summary>
        /// Read-only to outside code, which can observe it (for example in style triggers), while
        /// only StartRangeDrag and EndRangeDrag change it through the key.
        /// </summary>
        private static readonly DependencyPropertyKey RangeDragModePropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(RangeDragMode), typeof(RangeDragMode), typeof(RangeSlider),
                new PropertyMetadata(RangeDragMode.None));

        public static readonly DependencyProperty RangeDragModeProperty = RangeDragModePropertyKey.DependencyProperty;

        public RangeDragMode RangeDragMode
        {
            get => (RangeDragMode)GetValue(RangeDragModeProperty);
            private set => SetValue(RangeDragModePropertyKey, value);
        }

        #region Dragging of range

        /// <summary>
        /// Snapshot of the actual range at drag start; every delta is applied to this snapshot
        /// rather than to the current values, so clamping in one DragDelta does not carry into the
        /// next.
        /// </summary>
        private Range<double> draggedRange;
        /// <summary>
        /// Value under the pointer at drag start; it is NaN when there is no canvas, which makes
        /// every later delta NaN and so ignored.
        /// </summary>
        private double dragStartValue;

        /// <summary>
        /// Uses the live pointer position rather than the Thumb's own offsets, so the result is the
        /// value under the cursor; a ContentWidth of zero gives infinity or NaN, which callers
        /// reject through IsValidRangeValue.
        /// </summary>
        private double GetMouseValue()
        {
            if (canvas == null)
                return double.NaN;
            var canvasX = Mouse.GetPosition(canvas).X;
            return GetValueFromCanvasPosition(canvasX);
        }

        private void StartThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            StartRangeDrag(RangeDragMode.Start);
        }

        private void CenterThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            StartRangeDrag(RangeDragMode.Both);
        }

        private void EndThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            StartRangeDrag(RangeDragMode.End);
        }

        /// <summary>
        /// The snapshot is taken before the mode is set, because ApplyRangeDrag can run as soon as
        /// the mode is no longer None.
        /// </summary>
        private void StartRangeDrag(RangeDragMode dragMode)
        {
            draggedRange = new Range<double>(ActualRangeStart, ActualRangeEnd);
            dragStartValue = GetMouseValue();
            RangeDragMode = dragMode;
        }

        private void StartThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ApplyRangeDrag();
        }

        private void CenterThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ApplyRangeDrag();
        }

        private void EndThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            ApplyRangeDrag();
        }

        private void StartThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            EndRangeDrag();
        }

        private void CenterThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            EndRangeDrag();
        }

        private void EndThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            EndRangeDrag();
        }

        /// <summary>
        /// The final position is applied before the mode is cleared, since ApplyRangeDrag returns
        /// at once when the mode is None.
        /// </summary>
        private void EndRangeDrag()
        {
            ApplyRangeDrag();
            RangeDragMode = RangeDragMode.None;
        }

        /// <summary>
        /// Also called from MinimumChanged and MaximumChanged, so a bounds change during a drag
        /// recomputes the range against the new bounds. Example: range [2,8], drag of the start
        /// thumb begins with the pointer at 2.1 and moves to 3.6, giving a delta of 1.5 and a new
        /// start of 3.5.
        /// </summary>
        private void ApplyRangeDrag()
        {
            var dragMode = RangeDragMode;
            if (dragMode == RangeDragMode.None)
                return;

            var mouseDragDelta = GetMouseValue() - dragStartValue;
            if (!IsValidRangeValue(mouseDragDelta))
                return;

            switch (dragMode)
            {
                case RangeDragMode.Start:
                    {
                        var rangeMinimum = Minimum;
                        // The start is clamped between Minimum and the current end, so it cannot
                        // pass the end thumb.
                        var newRangeStart = ConstrainToRange(draggedRange.Begin + mouseDragDelta, rangeMinimum, ActualRangeEnd);
                        // A start that reaches Minimum becomes null, docking it so it follows
                        // later changes of Minimum.
                        RangeStart = newRangeStart > rangeMinimum ? newRangeStart : null;
                        break;
                    }
                case RangeDragMode.End:
                    {
                        var rangeMaximum = Maximum;
                        // The end is clamped between the current start and Maximum, so it cannot
                        // pass the start thumb.
                        var newRangeEnd = ConstrainToRange(draggedRange.End + mouseDragDelta, ActualRangeStart, rangeMaximum);
                        // An end that reaches Maximum becomes null, docking it to Maximum.
                        RangeEnd = newRangeEnd < rangeMaximum ? newRangeEnd : null;
                        break;
                    }
                case RangeDragMode.Both:
                    // Both ends move by the same delta, and SetRange shifts the pair back inside
                    // the bounds so the width is kept while the range is pushed against a bound.
                    SetRange(draggedRange.Begin + mouseDragDelta, draggedRange.End + mouseDragDelta, SetRangeFlags.MoveRange | SetRangeFlags.DockEnds);
                    break;
            }
        }

        #endregion

        #region Range

        /// <summary>
        /// Minimum has no coercion of its own; raising it pushes Maximum, RangeStart and RangeEnd
        /// up through MinimumChanged.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RangeSlider),
                new FrameworkPropertyMetadata(0d, MinimumChanged), IsValidRangeValue);

        /// <summary>
        /// Coerced so that Maximum is never below Minimum.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RangeSlider),
                new FrameworkPropertyMetadata(1d, MaximumChanged, CoerceMaximum), IsValidRangeValue);

        /// <summary>
        /// Null by default, meaning docked at Minimum; two-way binding by default so a bound source
        /// receives drag results.
        /// </summary>
        public static readonly DependencyProperty RangeStartProperty =
            DependencyProperty.Register(nameof(RangeStart), typeof(double?), typeof(RangeSlider),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, RangeStartChanged, CoerceRangeStart), IsValidRangeValue);

        /// <summary>
        /// Null by default, meaning docked at Maximum; its coercion uses the current start, so the
        /// end is kept at or after the start.
        /// </summary>
        public static readonly DependencyProperty RangeEndProperty =
            DependencyProperty.Register(nameof(RangeEnd), typeof(double?), typeof(RangeSlider),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, RangeEndChanged, CoerceRangeEnd), IsValidRangeValue);

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public double? RangeStart
        {
            get => (double?)GetValue(RangeStartProperty);
            set => SetValue(RangeStartProperty, value);
        }

        public double? RangeEnd
        {
            get => (double?)GetValue(RangeEndProperty);
            set => SetValue(RangeEndProperty, value);
        }

        private double ActualRangeStart => RangeStart ?? Minimum;

        private double ActualRangeEnd => RangeEnd ?? Maximum;

        /// <summary>
        /// Validation callback for all four range properties. WPF rejects a set that fails it with
        /// an exception, so NaN and infinities never get stored.
        /// </summary>
        private static bool IsValidRangeValue(object value)
        {
            if (value == null)
                return true; // Accepts null as equivalent to the minimum or maximum.
            return IsValidRangeValue((double)value);
        }

        private static bool IsValidRangeValue(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>
        /// Example: with Minimum 5, setting Maximum to 3 stores 5.
        /// </summary>
        private static object CoerceMaximum(DependencyObject d, object value)
        {
            var rangeSlider = (RangeSlider)d;
            var minimum = rangeSlider.Minimum;
            if ((double)value < minimum)
                return minimum;
            return value;
        }

        /// <summary>
        /// Clamps only to [Minimum, Maximum]; ordering against the end is handled by
        /// RangeStartChanged re-coercing RangeEnd.
        /// </summary>
        private static object CoerceRangeStart(DependencyObject d, object value)
        {
            if (value == null)
                return null;
            var rangeSlider = (RangeSlider)d;
            return ConstrainToRange((double)value, rangeSlider.Minimum, rangeSlider.Maximum);
        }

        private static object CoerceRangeEnd(DependencyObject d, object value)
        {
            if (value == null)
                return null;
            var rangeSlider = (RangeSlider)d;
            // ActualRangeStart is used so that a docked (null) start counts as Minimum.
            return ConstrainToRange((double)value, rangeSlider.ActualRangeStart, rangeSlider.Maximum);
        }

        /// <summary>
        /// Example: ConstrainToRange(12, 0, 10) returns 10 and ConstrainToRange(-1, 0, 10) returns
        /// 0.
        /// </summary>
        private static double ConstrainToRange(double value, double minimum, double maximum)
        {
            if (value < minimum)
                return minimum;
            if (value > maximum)
                return maximum;
            return value;
        }

        /// <summary>
        /// Maximum is coerced first because the range coercions read Maximum, and RangeStart before
        /// RangeEnd because RangeEnd coercion reads the start.
        /// </summary>
        private static void MinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeSlider = (RangeSlider)d;
            rangeSlider.CoerceValue(MaximumProperty);
            rangeSlider.CoerceValue(RangeStartProperty);
            rangeSlider.CoerceValue(RangeEndProperty);
            rangeSlider.ArrangeParts();
            rangeSlider.ApplyRangeDrag();
        }

        /// <summary>
        /// Same order as MinimumChanged without Maximum: the start is settled before the end that
        /// depends on it.
        /// </summary>
        private static void MaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeSlider = (RangeSlider)d;
            rangeSlider.CoerceValue(RangeStartProperty);
            rangeSlider.CoerceValue(RangeEndProperty);
            rangeSlider.ArrangeParts();
            rangeSlider.ApplyRangeDrag();
        }

        /// <summary>
        /// Re-coercing the end keeps the order: with the range at [3,5], setting RangeStart to 7
        /// raises RangeEnd to 7.
        /// </summary>
        private static void RangeStartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeSlider = (RangeSlider)d;
            rangeSlider.CoerceValue(RangeEndProperty);
            rangeSlider.ArrangeParts();
        }

        private static void RangeEndChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeSlider = (RangeSlider)d;
            rangeSlider.ArrangeParts();
        }

        /// <summary>
        /// Example with MoveRange, bounds [0,10] and a requested range [-1,3]: the range shifts to
        /// [0,4]; with DockEnds the start becomes null, otherwise it becomes 0. Only one side is
        /// shifted, so a range wider than the bounds starts at Minimum and its end is cut at
        /// Maximum by the final assignment.
        /// </summary>
        private void SetRange(double start, double end, SetRangeFlags flags)
        {
            var minimum = Minimum;
            var maximum = Maximum;

            if ((flags & SetRangeFlags.MoveRange) != 0)
            {
                // Move range to fit within minimum bounds.
                if (start < minimum)
                {
                    end += minimum - start;
                    start = minimum;
                }
                // Move range to fit within maximum bounds.
                else if (end > maximum)
                {
                    start -= end - maximum;
                    end = maximum;
                }
            }

            // The values written for ends that reach or pass a bound: null docks them, and a
            // number pins them to the current bound.
            double? resetStart;
            double? resetEnd;
            if ((flags & SetRangeFlags.DockEnds) != 0)
                resetStart = resetEnd = null;
            else
            {
                resetStart = minimum;
                resetEnd = maximum;
            }

            // RangeStart is written before RangeEnd, so the end's coercion sees the new start.
            RangeStart = start <= minimum ? resetStart : start;
            RangeEnd = end >= maximum ? resetEnd : end;
        }

        #endregion

        #region Parts

        /// <summary>
        /// Names the template must give its parts; they match the TemplatePart attributes on the
        /// class.
        /// </summary>
        private const string PART_Canvas = "PART_Canvas";
        private const string PART_ContentPresenter = "PART_ContentPresenter";
        private const string PART_BeforeRangeArea = "PART_BeforeRangeArea";
        private const string PART_AfterRangeArea = "PART_AfterRangeArea";
        private const string PART_StartThumb = "PART_StartThumb";
        private const string PART_CenterThumb = "PART_CenterThumb";
        private const string PART_EndThumb = "PART_EndThumb";

        private Canvas canvas;
        private ContentPresenter contentPresenter;
        private Border beforeRangeArea;
        private Border afterRangeArea;
        private Thumb startThumb;
        private Thumb centerThumb;
        private Thumb endThumb;

        /// <summary>
        /// Handlers are removed from parts of a previous template before the new parts are taken,
        /// so re-templating leaves no old element wired to this control. The content presenter and
        /// the two borders are only positioned and get no handlers.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (canvas != null)
            {
                canvas.MouseLeftButtonDown -= Canvas_MouseLeftButtonDown;
                canvas.SizeChanged -= Canvas_SizeChanged;
            }
            canvas = GetTemplateChild(PART_Canvas) as Canvas;
            if (canvas != null)
            {
                canvas.MouseLeftButtonDown += Canvas_MouseLeftButtonDown;
                canvas.SizeChanged += Canvas_SizeChanged;
            }
            contentPresenter = GetTemplateChild(PART_ContentPresenter) as ContentPresenter;
            beforeRangeArea = GetTemplateChild(PART_BeforeRangeArea) as Border;
            afterRangeArea = GetTemplateChild(PART_AfterRangeArea) as Border;

            if (startThumb != null)
            {
                startThumb.DragStarted -= StartThumb_DragStarted;
                startThumb.DragDelta -= StartThumb_DragDelta;
                startThumb.DragCompleted -= StartThumb_DragCompleted;
                startThumb.SizeChanged -= StartEndThumb_SizeChanged;
            }
            startThumb = GetTemplateChild(PART_StartThumb) as Thumb;
            if (startThumb != null)
            {
                startThumb.DragStarted += StartThumb_DragStarted;
                startThumb.DragDelta += StartThumb_DragDelta;
                startThumb.DragCompleted += StartThumb_DragCompleted;
                startThumb.SizeChanged += StartEndThumb_SizeChanged;
            }

            if (centerThumb != null)
            {
                centerThumb.DragStarted -= CenterThumb_DragStarted;
                centerThumb.DragDelta -= CenterThumb_DragDelta;
                centerThumb.DragCompleted -= CenterThumb_DragCompleted;
            }
            centerThumb = GetTemplateChild(PART_CenterThumb) as Thumb;
            if (centerThumb != null)
            {
                centerThumb.DragStarted += CenterThumb_DragStarted;
                centerThumb.DragDelta += CenterThumb_DragDelta;
                centerThumb.DragCompleted += CenterThumb_DragCompleted;
            }

            if (endThumb != null)
            {
                endThumb.DragStarted -= EndThumb_DragStarted;
                endThumb.DragDelta -= EndThumb_DragDelta;
                endThumb.DragCompleted -= EndThumb_DragCompleted;
                endThumb.SizeChanged -= StartEndThumb_SizeChanged;
            }
            endThumb = GetTemplateChild(PART_EndThumb) as Thumb;
            if (endThumb != null)
            {
                endThumb.DragStarted += EndThumb_DragStarted;
                endThumb.DragDelta += EndThumb_DragDelta;
                endThumb.DragCompleted += EndThumb_DragCompleted;
                endThumb.SizeChanged += StartEndThumb_SizeChanged;
            }

            // Parts are laid out once at once so a new template shows the current range without
            // waiting for a size change.
            ArrangeParts();
        }

        /// <summary>
        /// Only widths feed the horizontal layout, so height changes are ignored.
        /// </summary>
        private void Canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
                ArrangeParts();
        }

        /// <summary>
        /// Thumb widths set ContentLeft and ContentWidth, so a resized thumb moves every part.
        /// </summary>
        private void StartEndThumb_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
                ArrangeParts();
        }

        /// <summary>
        /// The value track starts after the start thumb, because that thumb sits entirely to the
        /// left of the start value.
        /// </summary>
        private double ContentLeft => startThumb?.ActualWidth ?? 0;

        /// <summary>
        /// Canvas width less both thumb widths, never negative. Example: canvas 200 with two
        /// 10-wide thumbs gives 180.
        /// </summary>
        private double ContentWidth
        {
            get
            {
                double width = canvas?.ActualWidth ?? 0;
                if (startThumb != null)
                    width -= startThumb.ActualWidth;
                if (endThumb != null)
                    width -= endThumb.ActualWidth;
                return Math.Max(0, width);
            }
        }

        /// <summary>
        /// Example: Minimum 0, Maximum 10, value 5 and ContentWidth 180 give 90. When Minimum
        /// equals Maximum this divides by zero, which is why ArrangeParts does not call it in that
        /// case.
        /// </summary>
        private double GetContentPositionFromValue(double value)
        {
            var minimum = Minimum;
            var maximum = Maximum;
            // The contentPosition must be within [0, contentWidth].
            return ((value - minimum) / (maximum - minimum)) * ContentWidth;
        }

        /// <summary>
        /// Inverse of GetContentPositionFromValue: with the same numbers a content position of 90
        /// gives 5.
        /// </summary>
        private double GetValueFromContentPosition(double contentPosition)
        {
            var minimum = Minimum;
            var maximum = Maximum;
            return contentPosition / ContentWidth * (maximum - minimum) + minimum;
        }

        private double CanvasToContentPosition(double canvasPosition) => canvasPosition - ContentLeft;

        private double GetValueFromCanvasPosition(double canvasPosition)
        {
            return GetValueFromContentPosition(CanvasToContentPosition(canvasPosition));
        }

        /// <summary>
        /// Example: canvas 200, both thumbs 10 wide, bounds [0,10], range [2,8]. Content positions
        /// 36 and 144 shift by 10 to 46 and 154; the start thumb sits at 36, the center thumb spans
        /// 46 to 154, the end thumb sits at 154, the before area covers 0 to 36 and the after area
        /// runs from 164 with width 36.
        /// </summary>
        private void ArrangeParts()
        {
            if (canvas == null)
                return;

            double left = ContentLeft;
            double width = ContentWidth;

            if (contentPresenter != null)
            {
                Canvas.SetLeft(contentPresenter, left);
                contentPresenter.Width = width;
            }

            double start, end;
            // With no span to divide by, the whole track is shown as selected.
            if (Minimum == Maximum)
            {
                start = 0;
                end = width;
            }
            else
            {
                start = GetContentPositionFromValue(ActualRangeStart);
                end = GetContentPositionFromValue(ActualRangeEnd);
            }

            // Displace thumb positions depending on content position; value relation stays the same.
            start = start + left;
            end = end + left;

            var startThumbWidth = startThumb?.ActualWidth ?? 0;
            var endThumbWidth = endThumb?.ActualWidth ?? 0;
            // The start thumb's right edge is placed on the start value and the end thumb's left
            // edge on the end value, so the thumbs frame the range from outside.
            var startThumbLeft = start - startThumbWidth;
            var endThumbLeft = end;

            if (startThumb != null)
                Canvas.SetLeft(startThumb, startThumbLeft);
            if (endThumb != null)
                Canvas.SetLeft(endThumb, endThumbLeft);

            if (centerThumb != null)
            {
                // The center thumb fills exactly the space between the two end thumbs and is the
                // handle for moving the whole range.
                Canvas.SetLeft(centerThumb, start);
                centerThumb.Width = end - start;
            }

            if (beforeRangeArea != null)
            {
                Canvas.SetLeft(beforeRangeArea, 0);
                beforeRangeArea.Width = startThumbLeft;
            }

            if (afterRangeArea != null)
            {
                double afterRangeAreaLeft = endThumbLeft + endThumbWidth;
                Canvas.SetLeft(afterRangeArea, afterRangeAreaLeft);
                // Clamped at zero in case the end thumb reaches past the canvas edge.
                afterRangeArea.Width = Math.Max(0, canvas.ActualWidth - afterRangeAreaLeft);
            }
        }

        #endregion

        #region Mouse wheel

        /// <summary>
        /// Relative growth of the range per wheel notch, 10% by default.
        /// </summary>
        public static readonly DependencyProperty MouseWheelIncreaseFactorProperty =
            DependencyProperty.Register(nameof(MouseWheelIncreaseFactor), typeof(double), typeof(RangeSlider),
                new PropertyMetadata(0.1));

        public double MouseWheelIncreaseFactor
        {
            get => (double)GetValue(MouseWheelIncreaseFactorProperty);
            set => SetValue(MouseWheelIncreaseFactorProperty, value);
        }

        /// <summary>
        /// Zooms the range around its center while keeping that center. Example: with factor 0.1, a
        /// positive Delta of 120 gives 1.1 and a negative one gives about 0.909; the range [4,6]
        /// grows to [3.9,6.1]. The wheel is ignored during a drag so it cannot fight the drag's
        /// snapshot.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);

            if (RangeDragMode != RangeDragMode.None)
                return;

            var rangeMinimum = Minimum;
            var rangeMaximum = Maximum;

            var actualRangeStart = ActualRangeStart;
            var actualRangeEnd = ActualRangeEnd;
            var factor = Math.Pow(1 + MouseWheelIncreaseFactor, e.Delta / 120d);

            var center = (actualRangeStart + actualRangeEnd) / 2;
            var radius = (actualRangeEnd - actualRangeStart) / 2;
            // A zero radius would stay zero when multiplied, so growing from a single point starts
            // from 0.4% of the full span instead.
            if (factor > 1 && radius == 0)
            {
                radius = (rangeMaximum - rangeMinimum) * 0.004;
            }
            else
            {
                radius *= factor;
            }

            actualRangeStart = center - radius;
            actualRangeEnd = center + radius;

            // DockEnds lets ends that grow to a bound become null, so zooming in again pulls them
            // back off the bound.
            SetRange(actualRangeStart, actualRangeEnd, SetRangeFlags.MoveRange | SetRangeFlags.DockEnds);
        }

        #endregion

        #region Click to move range

        /// <summary>
        /// A click outside the range centers the range on the clicked value and keeps its width;
        /// clicks inside the range are ignored. Example: bounds [0,10], range [2,4], click at 9:
        /// the range [8,10] is shifted to fit, and because DockEnds is not set RangeEnd is stored
        /// as 10 rather than null.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (RangeDragMode != RangeDragMode.None)
                return;
            if (canvas == null)
                return;

            var mousePoint = e.GetPosition(canvas);
            var mouseValue = GetValueFromCanvasPosition(mousePoint.X);
            if (!IsValidRangeValue(mouseValue))
                return;

            if (mouseValue >= ActualRangeStart && mouseValue <= ActualRangeEnd)
                return;

            var radius = (ActualRangeEnd - ActualRangeStart) / 2;
            var rangeStart = mouseValue - radius;
            var rangeEnd = mouseValue + radius;
            SetRange(rangeStart, rangeEnd, SetRangeFlags.MoveRange);
        }

        #endregion

        /// <summary>
        /// Options for SetRange; they can be combined.
        /// </summary>
        [Flags]
        private enum SetRangeFlags
        {
            /// <summary>
            /// With no flags the range is not shifted, and ends that reach a bound are set to that
            /// bound's value.
            /// </summary>
            None = 0,

            /// <summary>
            /// Moves the range to bounds, preserving original range.
            /// </summary>
            MoveRange = 0x1,

            /// <summary>
            /// Resets range ends to null if within initial range. Allows to resize the range when zooming in and out.
            /// </summary>
            DockEnds = 0x2,
        }
    }
}
