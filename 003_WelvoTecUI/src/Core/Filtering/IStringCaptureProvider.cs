using ActiproSoftware.Windows.Data.Filtering;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelvoTec.UI.Core.Filtering;

/// <summary>
/// This interface should be implemented by most <see cref="IStringFilter"/> implementations.
/// </summary>
internal partial interface IStringCaptureProvider
{
    /// <summary>
    /// Gets the set of captures from the last filtering operation.
    /// </summary>
    /// <param name="source">The filtered source.</param>
    /// <returns>The captures of the filtered source.</returns>
    IEnumerable<StringFilterCapture> GetCaptures(string source);
}

/// <summary>
/// Represents a string capture provider that uses a <see cref="Regex"/> object to determine the captures.
/// </summary>
internal class RegexStringCaptureProvider : IStringCaptureProvider
{
    private readonly Regex regex;

    /// <summary>
    /// Initializes a new instance of the <see cref="RegexStringCaptureProvider"/> class.
    /// </summary>
    /// <param name="regex">The object that provides the captures.</param>
    public RegexStringCaptureProvider(Regex regex)
    {
        this.regex = regex ?? throw new ArgumentNullException(nameof(regex));
    }

    /// <summary>
    /// Gets the captures for the filtered source.
    /// </summary>
    /// <param name="source">The filtered source.</param>
    /// <returns>The captures of the filtered source.</returns>
    public IEnumerable<StringFilterCapture> GetCaptures(string source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // The matches are materialized into a collection here, so the caller gets a fixed list
        // rather than a lazy query over the regex.
        return [.. this.regex.Matches(source).Select(m => new StringFilterCapture(m.Index, m.Length))];
    }
}
