using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Converts a <see cref="double"/> to or from a <see cref="GridLength" /> with the configured <see cref="GridUnitType"/>.
/// </summary>
internal class DoubleToGridLengthConverter : IValueConverter
{
    private GridUnitType unit = GridUnitType.Pixel;

    /// <summary>
    /// Gets or set a value indicating the grid unit type for the converter to use.
    /// </summary>
    public GridUnitType Unit
    {
        get => unit;
        // Only Pixel and Star are accepted, since Auto ignores the numeric value and would make
        // the conversion lossy.
        set => unit = value switch
        {
            GridUnitType.Pixel => value,
            GridUnitType.Star => value,
            _ => throw new ArgumentException("Unit not supported.", nameof(value)),
        };
    }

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
        // Only a boxed double converts; an int or a string bound here yields UnsetValue, not a
        // coerced length.
        if (value is double doubleValue)
            return new GridLength(doubleValue, Unit);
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
        // A GridLength in a different unit is rejected, so a Star value is never read back as
        // pixels or the other way round.
        if (value is GridLength gridLengthValue && gridLengthValue.GridUnitType == Unit)
            return gridLengthValue.Value;
        else
            return DependencyProperty.UnsetValue;
    }
}
