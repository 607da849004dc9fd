using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts a combined set of <see cref="PreciseTimeSpan"/> and <see cref="ProfilerTimeFormat"/> into a string.
/// </summary>
internal class PreciseTimeSpanToStringConverter : IMultiValueConverter
{
    /// <summary>
    /// Converts the source type to the target type, using the parameter data to help with the conversion.
    /// </summary>
    /// <param name="values">The source objects.</param>
    /// <param name="targetType">The target type.</param>
    /// <param name="parameter">The parameter being passed with the conversion.</param>
    /// <param name="culture">The culture info being encountered with the conversion.</param>
    /// <returns>The target object.</returns>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Expected order is the value, the span it is shown relative to, then the format; any
        // missing or mistyped element gives UnsetValue.
        if (values.Length == 3 &&
            values[0] is PreciseTimeSpan timeSpan &&
            values[1] is PreciseTimeSpan relativeTimeSpan &&
            values[2] is ProfilerTimeFormat format)
            return timeSpan.ToString(format, relativeTimeSpan);
        else
            return DependencyProperty.UnsetValue;
    }

    /// <summary>
    /// Converts the target type to the source type, using the parameter data to help with the conversion.
    /// </summary>
    /// <param name="value">The target object.</param>
    /// <param name="targetTypes">The target types.</param>
    /// <param name="parameter">The parameter being passed with the conversion.</param>
    /// <param name="culture">The culture info being encountered with the conversion.</param>
    /// <returns>The source object.</returns>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null!;
}
