using System.Windows;
using OxyPlot;

namespace WelvoTec.UI.Core.OxyPlot
{
    /// <summary>
    /// Creates plots and charts, can be displayed by controls or saved to file. 
    /// </summary>
    internal class ExtendedPlotModel : PlotModel
    {
        /// <inheritdoc/>
        protected override void RenderOverride(IRenderContext rc, OxyRect rect)
        {
            base.RenderOverride(rc, rect);
            // Deferring to the dispatcher raises Rendered after the render pass ends and on the UI
            // thread, whatever thread rendered.
            Application.Current.Dispatcher.BeginInvoke(() => this.OnRendered(EventArgs.Empty));
        }

        /// <summary>
        /// Occurs when a new rendering is finished.
        /// </summary>
        public event EventHandler? Rendered;

        /// <summary>
        /// Raises the <see cref="Rendered"/> event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected virtual void OnRendered(EventArgs e)
        {
            this.Rendered?.Invoke(this, e);
        }
    }
}
