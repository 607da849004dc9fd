using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts a combined set of <see cref="ProfilerTimeSpan"/> or <see cref="ProfilerTimeTuple"/>, <see cref="ProfilerTimeSpan"/> or <see cref="ProfilerTimeTuple"/>, <see cref="ProfilerTimeFormat"/>, and <see cref="ProfilerTimeType"/> into a string.
/// </summary>
internal class ProfilerTimeToStringConverter : IMultiValueConverter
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
        // Values are the timing, the reference timing, the format and the time type; the first two
        // may each be a ProfilerTimeSpan or a ProfilerTimeTuple.
        if (values.Length == 4 &&
            values[2] is ProfilerTimeFormat formatValue &&
            values[3] is ProfilerTimeType typeValue)
        {
            // Both timings are reduced with the same time type, so the relative display compares
            // like with like.
            var timeValue = GetTimeType(values[0], typeValue);
            var relativeTimeValue = GetTimeType(values[1], typeValue);

            // If either timing is of an unsupported type, nothing is formatted and the binding
            // gets UnsetValue.
            if (timeValue != null && relativeTimeValue != null)
                return timeValue.Value.ToString(formatValue, relativeTimeValue.Value);
        }

        return DependencyProperty.UnsetValue;
    }

    /// <summary>
    /// Gets the type of the time.
    /// </summary>
    /// <param name="value">The timing.</param>
    /// <param name="type">The time type.</param>
    /// <returns>The specified timing, or null if the timing is invalid.</returns>
    private static PreciseTimeSpan? GetTimeType(object value, ProfilerTimeType type)
    {
        // Returns null instead of throwing, so Convert can reject bad input.
        switch (value)
        {
            case ProfilerTimeSpan timeSpanValue:
                return timeSpanValue.GetTimeType(type);

            case ProfilerTimeTuple timeTupleValue:
                return timeTupleValue.GetTimeType(type);

            default:
                return null;
        }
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
