using System;
using System.Collections.Generic;

namespace WelvoTec.UI.Core.Comparers;

/// <summary>
/// Represents a comparer inverting another comparer.
/// </summary>
internal class InvertComparer<T> : IComparer<T>
{
    private readonly IComparer<T> comparer;

    /// <summary>
    /// Initializes a new instance of the <see cref="InvertComparer{T}"/> class.
    /// </summary>
    /// <param name="comparer">Comparer to invert.</param>
    public InvertComparer(IComparer<T> comparer)
    {
        this.comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
    }

    /// <summary>
    /// Compares two values.
    /// </summary>
    /// <param name="x">First value.</param>
    /// <param name="y">Second value.</param>
    /// <returns>Negative value, if x is smaller than y; zero, if x equals y; positive value, if x is bigger than y.</returns>
    public int Compare(T? x, T? y)
    {
        // Swapping the arguments reverses the order without negating the result, so int.MinValue
        // cannot overflow.
        return comparer.Compare(y, x);
    }
}
