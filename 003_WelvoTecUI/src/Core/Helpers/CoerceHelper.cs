namespace WelvoTec.UI.Core.Helpers;

internal static class CoerceHelper
{
    /// <summary>
    /// Constrains a value to a specified range.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    /// <param name="value">The value to constrain.</param>
    /// <param name="minimum">The minimum value.</param>
    /// <param name="maximum">The maximum value.</param>
    /// <returns>The constrained value.</returns>
    /// <exception cref="ArgumentNullException">Thrown when any of the parameters is null.</exception>
    /// <exception cref="ArgumentException">Thrown when the minimum value is greater than the maximum value.</exception>
    public static T Constrain<T>(this T value, T minimum, T maximum) where T : IComparable<T>
    {
        // Null checks matter only for reference types; for value types these comparisons are
        // always false.
        if (value == null)
            throw new ArgumentNullException(nameof(value));

        if (minimum == null)
            throw new ArgumentNullException(nameof(minimum));

        if (maximum == null)
            throw new ArgumentNullException(nameof(maximum));

        // Reject an empty range before clamping, otherwise the result would depend on which bound
        // is checked first.
        if (minimum.CompareTo(maximum) > 0)
            throw new ArgumentException("Minimum is greater than maximum.", nameof(minimum));

        // Example: Constrain(15, 0, 10) returns 10 and Constrain(-3, 0, 10) returns 0.
        if (value.CompareTo(minimum) < 0)
            return minimum;

        if (value.CompareTo(maximum) > 0)
            return maximum;

        return value;
    }
}
