using System.Globalization;
using System.Text.RegularExpressions;
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.Foundation.Data.Sql;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

/// <summary>
/// Provides functionality to search threads.
/// </summary>
internal class ThreadSearchPredicate
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadSearchPredicate"/> class.
    /// </summary>
    /// <param name="searchText">The search text used to find threads.</param>
    public ThreadSearchPredicate(string searchText)
    {
        this.SearchText = searchText;

        // Empty or null text leaves SearchRegex and SearchId null, and IsEmpty becomes true.
        if (!string.IsNullOrEmpty(searchText))
        {
            this.SearchRegex = FindHelper.CreateRegex(searchText, FindOptions.None);
            // Numeric text searches both names and ids, for example "12" matches names containing
            // 12 and id 12.
            if (int.TryParse(searchText, out int searchId))
            {
                this.SearchId = searchId;
            }
        }
    }

    /// <summary>
    /// Gets the search text.
    /// </summary>
    public string? SearchText { get; }

    /// <summary>
    /// Gets the regex pattern to search thread names.
    /// </summary>
    public string? SearchRegex { get; }

    /// <summary>
    /// Gets the number used to search identifiers.
    /// </summary>
    public int? SearchId { get; }

    /// <summary>
    /// Gets a value which indicates whether none of the searching options are available.
    /// </summary>
    public bool IsEmpty => string.IsNullOrEmpty(this.SearchText);

    /// <summary>
    /// Converts this instance into sql clause.
    /// </summary>
    /// <param name="nameExpression">An expression that references thread names.</param>
    /// <param name="idExpression">An expression that references thread identifiers.</param>
    /// <param name="searchRegexExpression">An expression that references <see cref="SearchRegex"/>.</param>
    /// <param name="searchIdExpression">An expression that references <see cref="SearchId"/></param>
    public string ToSql(string nameExpression, string idExpression, string searchRegexExpression = "@SearchRegex", string searchIdExpression = "@SearchId")
    {
        ArgumentNullException.ThrowIfNull(nameExpression);
        ArgumentNullException.ThrowIfNull(idExpression);
        ArgumentNullException.ThrowIfNull(searchRegexExpression);
        ArgumentNullException.ThrowIfNull(searchIdExpression);

        // If no filter options selected, return a true clause
        if (this.IsEmpty)
        {
            // An empty search yields a clause that is always true, so the search does not narrow
            // the results.
            return "true";
        }

        List<string> searchConditions = new();

        // Filter by name
        if (this.SearchRegex is not null)
        {
            // The expressions are put into the SQL text as given, while the search values
            // themselves go in through parameter names.
            searchConditions.Add($"({nameExpression}) regexp ({searchRegexExpression})");
        }

        // Filter by identifier
        if (this.SearchId is not null)
        {
            searchConditions.Add($"({idExpression}) = ({searchIdExpression})");
        }

        // Name and id conditions are combined with OR, so a thread matches if either one matches.
        return SqlHelper.Or(searchConditions);
    }

    /// <summary>
    /// Creates a <see cref="RegexStringCaptureProvider"/> to highlight thread names.
    /// </summary>
    /// <returns>String capture provider that can highlight thread names, or
    /// <see langword="null" /> if filtering threads by name is not available.</returns>
    public IStringCaptureProvider? CreateNameHighlighter()
    {
        if (this.SearchRegex is not null)
        {
            return new RegexStringCaptureProvider(new Regex(this.SearchRegex));
        }

        return null;
    }

    /// <summary>
    /// Creates a <see cref="RegexStringCaptureProvider"/> to highlight thread identifiers.
    /// </summary>
    /// <returns>String capture provider that can highlight thread identifiers, or
    /// <see langword="null" /> if filtering threads by identifiers is not available.</returns>
    public IStringCaptureProvider? CreateIdHighlighter()
    {
        if (this.SearchId is null)
        {
            return null;
        }

        // The id highlight uses word matching, so searching 12 does not highlight part of 123.
        string searchRegex = FindHelper.CreateRegex(this.SearchId.Value.ToString(CultureInfo.InvariantCulture), FindOptions.MatchWord);
        return new RegexStringCaptureProvider(new Regex(searchRegex));
    }
}
