// Stand-in for OxyPlot.Wpf's conversions between OxyPlot and WPF types.
using System.Windows;
using System.Windows.Media;

namespace OxyPlot.Wpf;

public static class ConverterExtensions
{
    public static OxyColor ToOxyColor(this Color color) => OxyColor.FromArgb(color.A, color.R, color.G, color.B);

    public static Color ToColor(this OxyColor color) => Color.FromArgb(color.A, color.R, color.G, color.B);

    /// <summary>A frozen brush of the colour, or null when the colour is invisible.</summary>
    public static Brush? ToBrush(this OxyColor color)
    {
        if (!color.IsVisible())
        {
            return null;
        }
        var brush = new SolidColorBrush(color.ToColor());
        brush.Freeze();
        return brush;
    }

    public static Point ToPoint(this ScreenPoint point) => new(point.X, point.Y);

    public static ScreenPoint ToScreenPoint(this Point point) => new(point.X, point.Y);

    public static Rect ToRect(this OxyRect rect) => new(rect.Left, rect.Top, rect.Width, rect.Height);

    public static OxyModifierKeys ToModifierKeys(this System.Windows.Input.ModifierKeys keys)
    {
        var result = OxyModifierKeys.None;
        if (keys.HasFlag(System.Windows.Input.ModifierKeys.Shift))
        {
            result |= OxyModifierKeys.Shift;
        }
        if (keys.HasFlag(System.Windows.Input.ModifierKeys.Control))
        {
            result |= OxyModifierKeys.Control;
        }
        if (keys.HasFlag(System.Windows.Input.ModifierKeys.Alt))
        {
            result |= OxyModifierKeys.Alt;
        }
        return result;
    }
}
