using ActiproSoftware.Windows.Data.Filtering;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace WelvoTec.UI.Core.Filtering;

/// <summary>
/// Represents a string filter that uses a given set of source selectors.
/// </summary>
internal class DelegateStringFilter : StringFilterBase, IStringCaptureProvider
{
    private readonly ImmutableArray<Func<object, string?>> sourceSelectors;

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateStringFilter"/> class.
    /// </summary>
    /// <param name="sourceSelectors">A collection of methods that select the source strings.</param>
    public DelegateStringFilter(params IEnumerable<Func<object, string?>> sourceSelectors)
    {
        ArgumentNullException.ThrowIfNull(sourceSelectors);

        // The selectors are copied into an immutable array, so later changes to the caller's
        // collection do not affect filtering.
        this.sourceSelectors = [.. sourceSelectors];
    }

    /// <summary>
    /// Applies a filter to an item and returns the result.
    /// </summary>
    /// <param name="item">The item to filter.</param>
    /// <param name="context">The object providing context for the filtering operation.</param>
    /// <returns>The result of the filtering operation.</returns>
    public override DataFilterResult Filter(object item, object context)
    {
        ArgumentNullException.ThrowIfNull(item);

        // Selectors are tried in order and the first match includes the item; a null source string
        // is passed on to the base matcher as is.
        foreach (var sourceSelector in this.sourceSelectors)
        {
            var source = sourceSelector(item);
            // Value is read on each call, so changing the filter text takes effect on the next
            // pass without rebuilding the filter.
            if (FilterByString(source, Value))
                return IncludedFilterResult;
        }

        // With no selectors the loop never runs, so every item is excluded.
        return DataFilterResult.Excluded;
    }

    /// <summary>
    /// Gets the captures for the filtered source.
    /// </summary>
    /// <param name="source">The filtered source.</param>
    /// <returns>The captures of the filtered source.</returns>
    public IEnumerable<StringFilterCapture> GetCaptures(string source) => GetCaptures(source, Value);
}
