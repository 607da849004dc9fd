using System;
using System.Collections.Generic;

namespace WelvoTec.UI.Core.Comparers;

/// <summary>
/// Represents a specialized comparer selecting a value to compare.
/// </summary>
/// <typeparam name="TObject">Type of objects to select the compared value from.</typeparam>
/// <typeparam name="TValue">Type of selected values.</typeparam>
internal class SelectComparer<TObject, TValue> : IComparer<TObject>
{
    private readonly Func<TObject, TValue> selector;
    private readonly IComparer<TValue> comparer;

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectComparer{TObject, TValue}"/> class.
    /// </summary>
    /// <param name="selector">Selector function.</param>
    public SelectComparer(Func<TObject, TValue> selector)
        : this(selector, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectComparer{TObject, TValue}"/> class.
    /// </summary>
    /// <param name="selector">Selector function.</param>
    /// <param name="comparer">Comparer.</param>
    public SelectComparer(Func<TObject, TValue> selector, IComparer<TValue>? comparer)
    {
        this.selector = selector ?? throw new ArgumentNullException(nameof(selector));
        // Falls back to the default comparer when none is given.
        this.comparer = comparer ?? Comparer<TValue>.Default;
    }

    /// <summary>
    /// Compares two values.
    /// </summary>
    /// <param name="x">First value.</param>
    /// <param name="y">Second value.</param>
    /// <returns>Negative value, if x is smaller than y; zero, if x equals y; positive value, if x is bigger than y.</returns>
    public int Compare(TObject? x, TObject? y)
    {
        // The selector also receives null inputs, so it must handle them itself.
        var first = selector(x);
        var second = selector(y);

        return comparer.Compare(first, second);
    }
}
