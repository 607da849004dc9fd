/*
 * Convert accepts a WPF Color or an OxyPlot OxyColor and returns a new frozen brush for either;
 * ConvertBack does nothing, and ProvideValue hands back the same instance.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using OxyPlot;
using OxyPlot.Wpf;

namespace WelvoTec.UI.Modules.Timeline.Views;

/// <summary>
/// Turns a WPF or OxyPlot colour into a frozen solid brush; used in markup as {ColorToBrushConverter}.
/// </summary>
internal class ColorToBrushConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        Color? color = value switch
        {
            Color c => c,
            OxyColor c => c.ToColor(),
            _ => null
        };

        // Any other value, null included, gives UnsetValue, so the binding falls back to its
        // fallback or default value.
        if (color is null)
            return DependencyProperty.UnsetValue;

        var brush = new SolidColorBrush(color.Value);
        // A frozen brush is read-only, so it can be used from any thread and carries no change
        // tracking.
        brush.Freeze();
        return brush;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;

    public override object ProvideValue(IServiceProvider serviceProvider) => this;
}
