/*
 * Drives the hover popup and the cursor line while the mouse is over the plot. Started subscribes
 * to the plot model's mouse-down, mouse-up and rendered events, and Completed unsubscribes from
 * them. Every path goes through UpdatePopup, which stores the last position so those events can
 * refresh the popup without a mouse move.
 */
using System;
using System.Windows.Input;
using JetBrains.Annotations;
using WelvoTec.UI.Core.OxyPlot;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using OxyPlot.Wpf;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
    class MousePopupManipulator : MouseManipulator
    {
        private readonly IMousePopupModel popupModel;

        /// <summary>
        /// Last pointer position passed to UpdatePopup. It is null after Completed.
        /// </summary>
        private ScreenPoint? position;
        /// <summary>
        /// True between a plot mouse-down and the matching mouse-up. While it is true, the cursor
        /// line is hidden.
        /// </summary>
        private bool isMouseDown;

        public MousePopupManipulator([NotNull] IPlotView plotView, [NotNull] IMousePopupModel popupModel)
            : base(plotView)
        {
            this.popupModel = popupModel ?? throw new ArgumentNullException(nameof(popupModel));
        }

        private ExtendedPlotModel? PlotModel => PlotView.ActualModel as ExtendedPlotModel;

        public override void Started(OxyMouseEventArgs e)
        {
            base.Started(e);

            if (PlotModel != null)
            {
                PlotModel.MouseDown += PlotModel_MouseDown;
                PlotModel.MouseUp += PlotModel_MouseUp;
                PlotModel.Rendered += PlotModel_Rendered;
            }

            UpdatePopup(e.Position);
        }

        private void PlotModel_MouseDown(object? sender, OxyMouseDownEventArgs e)
        {
            isMouseDown = true;
            UpdatePopup(position);
        }

        private void PlotModel_MouseUp(object? sender, OxyMouseEventArgs e)
        {
            isMouseDown = false;
            UpdatePopup(position);
        }

        /// <summary>
        /// Re-checks the stored position after each render, so the popup follows the plot's new
        /// layout without the pointer moving.
        /// </summary>
        private void PlotModel_Rendered(object? sender, EventArgs e) => UpdatePopup(position);

        public override void Delta(OxyMouseEventArgs e)
        {
            base.Delta(e);
            UpdatePopup(e.Position);
        }

        public override void Completed(OxyMouseEventArgs e)
        {
            base.Completed(e);

            if (PlotModel != null)
            {
                PlotModel.MouseDown -= PlotModel_MouseDown;
                PlotModel.MouseUp -= PlotModel_MouseUp;
                PlotModel.Rendered -= PlotModel_Rendered;
            }

            // Passing null closes the popup and restores the default cursor.
            UpdatePopup(null);
        }

        private void UpdatePopup(ScreenPoint? position)
        {
            this.position = position;
            var plotModel = PlotModel;

            // The popup opens only for a known position inside a plot area of positive width. In
            // every other case the popup and cursor line are hidden.
            if (position != null && plotModel != null && plotModel.PlotArea.Width > 0 && plotModel.PlotArea.Contains(position.Value))
            {
                ((OxyPlot.Wpf.PlotView)PlotView).Cursor = Cursors.Cross;
                popupModel.Update(plotModel, position.Value);

                popupModel.IsCursorLineVisible = !isMouseDown;
                popupModel.IsPopupOpen = true;
            }
            else
            {
                View.SetCursorType(OxyPlot.CursorType.Default);
                popupModel.IsCursorLineVisible = false;
                popupModel.IsPopupOpen = false;
            }
        }
    }
}
