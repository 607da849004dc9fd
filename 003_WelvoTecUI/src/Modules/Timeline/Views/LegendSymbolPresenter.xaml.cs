/*
 * Draws the legend symbol of the series in its DataContext onto a canvas through an OxyPlot canvas
 * render context. It redraws when the DataContext changes and on every render pass. The canvas is
 * cleared first so symbols don't pile up. A DataContext that is not a series leaves the canvas
 * empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Wpf;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for LegendSymbolPresenter.xaml
    /// </summary>
    partial class LegendSymbolPresenter : System.Windows.Controls.UserControl
    {
        private readonly OxyPlot.Wpf.CanvasRenderContext renderContext;

        public LegendSymbolPresenter()
        {
            this.InitializeComponent();

            renderContext = new CanvasRenderContext(canvas);
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => RenderSymbol();

        protected override void OnRender(DrawingContext drawingContext)
        {
            RenderSymbol();
            base.OnRender(drawingContext);
        }

        private void RenderSymbol()
        {
            canvas.Children.Clear();
            (this.DataContext as OxyPlot.Series.Series)?.RenderLegend(renderContext, new OxyRect(0, 0, canvas.ActualWidth, canvas.ActualHeight));
        }
    }
}
