// Stand-in for OxyPlot.Wpf's PlotView: renders Model on a canvas with CanvasRenderContext,
// passes mouse and key input to Controller, and shows the tracker and zoom rectangle.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace OxyPlot.Wpf;

public class PlotView : Control, IPlotView
{
    public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
        nameof(Model), typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null, OnModelChanged));

    public static readonly DependencyProperty ControllerProperty = DependencyProperty.Register(
        nameof(Controller), typeof(IPlotController), typeof(PlotView), new PropertyMetadata(null));

    private readonly Canvas plotCanvas = new() { ClipToBounds = true };
    private readonly Canvas overlayCanvas = new() { IsHitTestVisible = false };
    private readonly CanvasRenderContext renderContext;
    /// <summary>
    /// The zoom rectangle always has this fixed gray dashed outline and yellow fill, unlike
    /// OxyPlot's PlotView, which takes the rectangle's look from its ZoomRectangleTemplate
    /// property.
    /// </summary>
    private readonly Rectangle zoomRectangle = new() { Stroke = Brushes.Gray, StrokeDashArray = [3, 1], Fill = new SolidColorBrush(Color.FromArgb(0x40, 0xFF, 0xFF, 0x00)), Visibility = Visibility.Collapsed };
    private readonly Border tracker = new() { Background = SystemColors.InfoBrush, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Padding = new Thickness(4), Visibility = Visibility.Collapsed };
    private readonly IPlotController defaultController = new PlotController();
    private PlotModel? attachedModel;
    private bool isRenderPending;

    public PlotView()
    {
        renderContext = new CanvasRenderContext(plotCanvas);
        overlayCanvas.Children.Add(zoomRectangle);
        overlayCanvas.Children.Add(tracker);
        var grid = new FrameworkElementFactory(typeof(Grid));
        grid.SetBinding(Panel.BackgroundProperty, new System.Windows.Data.Binding(nameof(Background)) { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent });
        grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
        // The template is built in code here: a grid bound to Background around a
        // ContentPresenter, which OnApplyTemplate fills with the plot and overlay canvases.
        // OxyPlot's PlotView takes its template from a style in its theme instead.
        Template = new ControlTemplate(typeof(PlotView)) { VisualTree = grid };
        Focusable = true;
        SizeChanged += (s, e) => InvalidatePlot(false);
    }

    public PlotModel? Model
    {
        get => (PlotModel?)GetValue(ModelProperty);
        set => SetValue(ModelProperty, value);
    }

    public IPlotController? Controller
    {
        get => (IPlotController?)GetValue(ControllerProperty);
        set => SetValue(ControllerProperty, value);
    }

    public PlotModel? ActualModel => Model;

    Model? IView.ActualModel => Model;

    public IController ActualController => Controller ?? defaultController;

    public OxyRect ClientArea => new(0, 0, ActualWidth, ActualHeight);

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (VisualChildrenCount > 0 && GetVisualChild(0) is Grid grid && grid.Children.Count > 0 && grid.Children[0] is ContentPresenter presenter)
        {
            var layers = new Grid();
            layers.Children.Add(plotCanvas);
            layers.Children.Add(overlayCanvas);
            presenter.Content = layers;
        }
    }

    /// <summary>Updates the model (its data too when <paramref name="updateData"/>) and renders it again.</summary>
    public void InvalidatePlot(bool updateData = true)
    {
        if (ActualModel is IPlotModel model)
        {
            lock (ActualModel.SyncRoot)
            {
                model.Update(updateData);
            }
        }
        if (!isRenderPending)
        {
            isRenderPending = true;
            Dispatcher.BeginInvoke(Render, System.Windows.Threading.DispatcherPriority.Render);
        }
    }

    public void ShowTracker(TrackerHitResult trackerHitResult)
    {
        ArgumentNullException.ThrowIfNull(trackerHitResult);
        // This stub shows only the hit's Text in a plain bordered box, 8 pixels right of and below
        // the hit position. OxyPlot's PlotView instead shows a TrackerControl built from its
        // tracker templates.
        tracker.Child = new TextBlock { Text = trackerHitResult.Text };
        Canvas.SetLeft(tracker, trackerHitResult.Position.X + 8);
        Canvas.SetTop(tracker, trackerHitResult.Position.Y + 8);
        tracker.Visibility = Visibility.Visible;
    }

    public void HideTracker() => tracker.Visibility = Visibility.Collapsed;

    public void ShowZoomRectangle(OxyRect rectangle)
    {
        Canvas.SetLeft(zoomRectangle, rectangle.Left);
        Canvas.SetTop(zoomRectangle, rectangle.Top);
        zoomRectangle.Width = rectangle.Width;
        zoomRectangle.Height = rectangle.Height;
        zoomRectangle.Visibility = Visibility.Visible;
    }

    public void HideZoomRectangle() => zoomRectangle.Visibility = Visibility.Collapsed;

    public void SetCursorType(CursorType cursorType)
    {
        Cursor = cursorType switch
        {
            CursorType.Pan => Cursors.Hand,
            CursorType.ZoomRectangle => Cursors.SizeNWSE,
            CursorType.ZoomHorizontal => Cursors.SizeWE,
            CursorType.ZoomVertical => Cursors.SizeNS,
            _ => Cursors.Arrow
        };
    }

    public void SetClipboardText(string text) => Clipboard.SetText(text);

    /// <summary>
    /// Only mouse input reaches the controller in this stub, because it has no key or touch
    /// overrides. OxyPlot's PlotView also passes key presses to HandleKeyDown.
    /// </summary>
    protected override void OnMouseDown(MouseButtonEventArgs e)
    {
        base.OnMouseDown(e);
        Focus();
        CaptureMouse();
        e.Handled |= ActualController.HandleMouseDown(this, new OxyMouseDownEventArgs
        {
            ChangedButton = e.ChangedButton switch { MouseButton.Left => OxyMouseButton.Left, MouseButton.Middle => OxyMouseButton.Middle, MouseButton.Right => OxyMouseButton.Right, MouseButton.XButton1 => OxyMouseButton.XButton1, _ => OxyMouseButton.XButton2 },
            ClickCount = e.ClickCount,
            Position = e.GetPosition(this).ToScreenPoint(),
            ModifierKeys = Keyboard.Modifiers.ToModifierKeys()
        });
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        e.Handled |= ActualController.HandleMouseMove(this, CreateMouseEventArgs(e));
    }

    protected override void OnMouseUp(MouseButtonEventArgs e)
    {
        base.OnMouseUp(e);
        ReleaseMouseCapture();
        e.Handled |= ActualController.HandleMouseUp(this, CreateMouseEventArgs(e));
    }

    protected override void OnMouseEnter(MouseEventArgs e)
    {
        base.OnMouseEnter(e);
        e.Handled |= ActualController.HandleMouseEnter(this, CreateMouseEventArgs(e));
    }

    protected override void OnMouseLeave(MouseEventArgs e)
    {
        base.OnMouseLeave(e);
        e.Handled |= ActualController.HandleMouseLeave(this, CreateMouseEventArgs(e));
    }

    protected override void OnMouseWheel(MouseWheelEventArgs e)
    {
        base.OnMouseWheel(e);
        e.Handled |= ActualController.HandleMouseWheel(this, new OxyMouseWheelEventArgs
        {
            Delta = e.Delta,
            Position = e.GetPosition(this).ToScreenPoint(),
            ModifierKeys = Keyboard.Modifiers.ToModifierKeys()
        });
    }

    private OxyMouseEventArgs CreateMouseEventArgs(MouseEventArgs e) => new()
    {
        Position = e.GetPosition(this).ToScreenPoint(),
        ModifierKeys = Keyboard.Modifiers.ToModifierKeys()
    };

    private void Render()
    {
        isRenderPending = false;
        plotCanvas.Children.Clear();
        if (ActualModel is IPlotModel model && ActualWidth > 0 && ActualHeight > 0)
        {
            lock (ActualModel.SyncRoot)
            {
                model.Render(renderContext, ClientArea);
            }
        }
    }

    private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var view = (PlotView)d;
        ((IPlotModel?)view.attachedModel)?.AttachPlotView(null);
        view.attachedModel = (PlotModel?)e.NewValue;
        ((IPlotModel?)view.attachedModel)?.AttachPlotView(view);
        view.InvalidatePlot();
    }
}
