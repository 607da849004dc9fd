using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts a <see cref="Range{PreciseTimeSpan}"/> to and from <see cref="Range{TimeSpan}"/>.
/// </summary>
internal class PreciseTimeRangeToTimeRangeConverter : IValueConverter
{
    /// <summary>
    /// Converts the source type to the target type, using the parameter data to help with the conversion.
    /// </summary>
    /// <param name="value">The source object.</param>
    /// <param name="targetType">The target type.</param>
    /// <param name="parameter">The parameter being passed with the conversion.</param>
    /// <param name="culture">The culture info being encountered with the conversion.</param>
    /// <returns>The target object.</returns>
    public object Convert(object value, Type? targetType, object? parameter, CultureInfo? culture)
    {
        // Null passes through as null in both directions, so an unset range clears the target
        // instead of showing a binding error.
        if (value == null)
            return null!;

        // Both ends go through the explicit PreciseTimeSpan to TimeSpan conversion.
        if (value is Range<PreciseTimeSpan> preciseRange)
            return new Range<TimeSpan>((TimeSpan) preciseRange.Begin, (TimeSpan)preciseRange.End);
        else
            return DependencyProperty.UnsetValue;
    }

    /// <summary>
    /// Converts the target type to the source type, using the parameter data to help with the conversion.
    /// </summary>
    /// <param name="value">The target object.</param>
    /// <param name="targetType">The target type.</param>
    /// <param name="parameter">The parameter being passed with the conversion.</param>
    /// <param name="culture">The culture info being encountered with the conversion.</param>
    /// <returns>The source object.</returns>
    public object ConvertBack(object value, Type? targetType, object? parameter, CultureInfo? culture)
    {
        if (value == null)
            return null!;

        // The reverse conversion rebuilds the precise range from the TimeSpan ends.
        if (value is Range<TimeSpan> range)
            return new Range<PreciseTimeSpan>((PreciseTimeSpan) range.Begin, (PreciseTimeSpan)range.End);
        else
            return DependencyProperty.UnsetValue;
    }
}
