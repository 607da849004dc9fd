using System;
using System.Collections.Generic;
using System.Linq;

namespace WelvoTec.UI.Core.Comparers;

/// <summary>
/// Represents a multi comparer.
/// </summary>
internal class MultiComparer<T> : IComparer<T>
{
    private readonly IComparer<T>[] comparers;

    /// <summary>
    /// Initializes a new instance of the <see cref="MultiComparer{T}"/> class.
    /// </summary>
    /// <param name="comparers">Comparers.</param>
    public MultiComparer(IEnumerable<IComparer<T>> comparers)
    {
        ArgumentNullException.ThrowIfNull(comparers);
        // Copied into an array so later changes to the source sequence do not affect ordering.
        this.comparers = comparers.ToArray();
    }

    /// <summary>
    /// Compares two values.
    /// </summary>
    /// <param name="x">First value.</param>
    /// <param name="y">Second value.</param>
    /// <returns>Negative value, if x is smaller than y; zero, if x equals y; positive value, if x is bigger than y.</returns>
    public int Compare(T? x, T? y)
    {
        // Comparers apply in order; later ones break ties only. An empty set treats every pair as
        // equal.
        foreach (var comparer in comparers)
        {
            var result = comparer.Compare(x, y);
            if (result != 0)
            {
                return result;
            }
        }
        return 0;
    }
}
