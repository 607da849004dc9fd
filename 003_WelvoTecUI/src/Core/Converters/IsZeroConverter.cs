using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts a number to true if it is equal to zero.
/// </summary>
internal class IsZeroConverter : IValueConverter
{
    /// <summary>
    /// Gets or sets a value indicating whether the result is inverted.
    /// </summary>
    public bool IsInverted { get; set; }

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
        // Each numeric type is matched exactly, so decimal, short, byte and null all count as
        // nonzero.
        var result = value switch
        {
            int intValue => intValue == 0,
            double doubleValue => doubleValue == default,
            long longValue => longValue == default,
            float floatValue => floatValue == default,
            _ => false,
        };

        // Inversion also flips the fallback, so an unsupported type gives true when IsInverted is
        // set.
        return IsInverted ? !result : result;
    }

    /// <summary>
    /// Converts the target type to the source type, using the parameter data to help with the conversion.
    /// </summary>
    /// <param name="value">The target object.</param>
    /// <param name="targetType">The target type.</param>
    /// <param name="parameter">The parameter being passed with the conversion.</param>
    /// <param name="culture">The culture info being encountered with the conversion.</param>
    /// <returns>The source object.</returns>
    public object ConvertBack(object value, Type? targetType, object? parameter, CultureInfo? culture) => Binding.DoNothing;
}
