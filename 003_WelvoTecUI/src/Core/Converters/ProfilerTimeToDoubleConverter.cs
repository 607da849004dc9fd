using WelvoTec.Foundation.Common;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts a combined set of <see cref="ProfilerTimeSpan"/> and <see cref="ProfilerTimeType"/> into a <see cref="double"/>.
/// </summary>
internal class ProfilerTimeToDoubleConverter : IMultiValueConverter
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
        // Values are the timing followed by the time type to select from it; either a
        // ProfilerTimeSpan or a ProfilerTimeTuple is accepted.
        if (values.Length == 2 && values[1] is ProfilerTimeType typeValue)
        {
            switch (values[0])
            {
                case ProfilerTimeSpan timeSpanValue:
                    // Ticks are widened to double for numeric targets such as bars or sort keys,
                    // which loses precision above 2^53 ticks.
                    return (double)timeSpanValue.GetTimeType(typeValue).Ticks;

                case ProfilerTimeTuple timeTupleValue:
                    return (double)timeTupleValue.GetTimeType(typeValue).Ticks;
            }
        }

        // Reached on a wrong count, a missing time type or an unsupported timing type.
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
