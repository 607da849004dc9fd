using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts the name of a process/server and a <see cref="ProfilerTimeType"/> to a full description of the timing.
/// </summary>
internal class TimeDescriptionConverter : IMultiValueConverter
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
        // The name is required; without a string first value the converter yields UnsetValue.
        if (values.Length == 3 &&
            values[0] is string name)
        {
            // When the type or format is not yet available the plain name is shown rather than
            // nothing.
            if (values[1] is ProfilerTimeType timeValue &&
                values[2] is ProfilerTimeFormat timeFormatValue)
                return string.Format(Strings.TimeDescription, name, timeValue.ToName(), timeFormatValue.ToName());

            return name;
        }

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
