// Stand-in for OxyPlot.Wpf's CanvasRenderContext: renders OxyPlot drawing calls as WPF shapes and
// text blocks added to a Canvas.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace OxyPlot.Wpf;

public class CanvasRenderContext : ClippingRenderContext
{
    private readonly Canvas canvas;
    private Geometry? clip;

    public CanvasRenderContext(Canvas canvas)
    {
        this.canvas = canvas ?? throw new ArgumentNullException(nameof(canvas));
        RendersToScreen = true;
    }

    public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[]? dashArray, LineJoin lineJoin)
    {
        if (points.Count < 2 || !stroke.IsVisible() || thickness <= 0)
        {
            return;
        }
        var polyline = new Polyline { Points = ToPoints(points) };
        SetStroke(polyline, stroke, thickness, dashArray, lineJoin);
        Add(polyline, edgeRenderingMode);
    }

    public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[]? dashArray, LineJoin lineJoin)
    {
        if (points.Count < 2)
        {
            return;
        }
        var polygon = new Polygon { Points = ToPoints(points), Fill = fill.ToBrush() };
        SetStroke(polygon, stroke, thickness, dashArray, lineJoin);
        Add(polygon, edgeRenderingMode);
    }

    public override void DrawRectangle(OxyRect rect, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode)
    {
        var rectangle = new Rectangle { Width = rect.Width, Height = rect.Height, Fill = fill.ToBrush() };
        SetStroke(rectangle, stroke, thickness, null, LineJoin.Miter);
        Canvas.SetLeft(rectangle, rect.Left);
        Canvas.SetTop(rectangle, rect.Top);
        Add(rectangle, edgeRenderingMode);
    }

    public override void DrawEllipse(OxyRect rect, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode)
    {
        var ellipse = new Ellipse { Width = rect.Width, Height = rect.Height, Fill = fill.ToBrush() };
        SetStroke(ellipse, stroke, thickness, null, LineJoin.Round);
        Canvas.SetLeft(ellipse, rect.Left);
        Canvas.SetTop(ellipse, rect.Top);
        Add(ellipse, edgeRenderingMode);
    }

    public override void DrawText(ScreenPoint p, string text, OxyColor fill, string? fontFamily, double fontSize, double fontWeight, double rotate, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
    {
        if (string.IsNullOrEmpty(text) || !fill.IsVisible())
        {
            return;
        }
        var textBlock = new TextBlock
        {
            Text = text,
            Foreground = fill.ToBrush(),
            FontSize = fontSize > 0 ? fontSize : 12,
            FontWeight = FontWeight.FromOpenTypeWeight((int)Math.Clamp(fontWeight, 1, 999))
        };
        if (fontFamily is not null)
        {
            textBlock.FontFamily = new FontFamily(fontFamily);
        }
        var size = MeasureText(text, fontFamily, textBlock.FontSize, fontWeight);
        if (maxSize is { } max)
        {
            size = new OxySize(Math.Min(size.Width, max.Width), Math.Min(size.Height, max.Height));
            textBlock.MaxWidth = max.Width;
            textBlock.MaxHeight = max.Height;
            textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
        }
        var dx = halign switch { HorizontalAlignment.Center => -size.Width / 2, HorizontalAlignment.Right => -size.Width, _ => 0 };
        var dy = valign switch { VerticalAlignment.Middle => -size.Height / 2, VerticalAlignment.Bottom => -size.Height, _ => 0 };
        var transform = new TransformGroup();
        transform.Children.Add(new TranslateTransform(dx, dy));
        transform.Children.Add(new RotateTransform(rotate));
        transform.Children.Add(new TranslateTransform(p.X, p.Y));
        textBlock.RenderTransform = transform;
        Add(textBlock, EdgeRenderingMode.Automatic);
    }

    public override OxySize MeasureText(string text, string? fontFamily, double fontSize, double fontWeight)
    {
        if (string.IsNullOrEmpty(text))
        {
            return OxySize.Empty;
        }
        var typeface = new Typeface(new FontFamily(fontFamily ?? "Segoe UI"), FontStyles.Normal, FontWeight.FromOpenTypeWeight((int)Math.Clamp(fontWeight, 1, 999)), FontStretches.Normal);
        var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize > 0 ? fontSize : 12, Brushes.Black, 1.0);
        return new OxySize(formatted.WidthIncludingTrailingWhitespace, formatted.Height);
    }

    public override void CleanUp()
    {
    }

    protected override void SetClip(OxyRect clippingRectangle) => clip = new RectangleGeometry(clippingRectangle.ToRect());

    protected override void ResetClip() => clip = null;

    /// <summary>
    /// Elements never get a tool tip: this stub does not override SetToolTip, unlike OxyPlot's
    /// CanvasRenderContext, which attaches the current tool tip text to each element it adds.
    /// </summary>
    private void Add(UIElement element, EdgeRenderingMode edgeRenderingMode)
    {
        if (clip is not null)
        {
            element.Clip = clip;
        }
        if (edgeRenderingMode is EdgeRenderingMode.PreferSharpness or EdgeRenderingMode.PreferSpeed)
        {
            RenderOptions.SetEdgeMode(element, EdgeMode.Aliased);
        }
        canvas.Children.Add(element);
    }

    private static PointCollection ToPoints(IList<ScreenPoint> points) => new(points.Select(p => p.ToPoint()));

    private static void SetStroke(Shape shape, OxyColor stroke, double thickness, double[]? dashArray, LineJoin lineJoin)
    {
        if (!stroke.IsVisible() || thickness <= 0)
        {
            return;
        }
        shape.Stroke = stroke.ToBrush();
        shape.StrokeThickness = thickness;
        shape.StrokeLineJoin = lineJoin switch { LineJoin.Round => PenLineJoin.Round, LineJoin.Bevel => PenLineJoin.Bevel, _ => PenLineJoin.Miter };
        if (dashArray is { Length: > 0 })
        {
            shape.StrokeDashArray = new DoubleCollection(dashArray.Select(d => d / thickness));
        }
    }
}
