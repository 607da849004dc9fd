using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Converters;

/// <summary>
/// Compares the input value with the converter parameter.
/// </summary>
internal class CompareConverter : IValueConverter
{
    /// <summary>
    /// Gets or sets the compare method.
    /// </summary>
    public ComparisonOperator Operator { get; set; }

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
        // Values of different runtime types are not compared, because Comparer.Default would throw
        // when comparing, for example, an int with a double; the binding gets UnsetValue instead.
        if (value != null && parameter != null && value.GetType() != parameter.GetType())
            return DependencyProperty.UnsetValue;

        // Null is allowed on either side: Comparer.Default orders null before any value, so a null
        // value with a non-null parameter counts as less than.
        var result = Comparer.Default.Compare(value, parameter);

        // An Operator value outside the known set throws at conversion time rather than returning
        // a default.
        return Operator switch
        {
            ComparisonOperator.Equal => result == 0,
            ComparisonOperator.NotEqual => result != 0,
            ComparisonOperator.GreaterThan => result > 0,
            ComparisonOperator.GreaterThanOrEqual => result >= 0,
            ComparisonOperator.LessThan => result < 0,
            ComparisonOperator.LessThanOrEqual => result <= 0,
            _ => throw new NotImplementedException(),
        };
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
