/*
 * Builds a .NET regex string from a find pattern and option flags. Inline options come first, then
 * the pattern in one group, escaped unless regular-expression mode is set.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace WelvoTec.UI.Core.Helpers;

internal static class FindHelper
{
    public static string CreateRegex(string pattern, FindOptions options)
    {
        ArgumentNullException.ThrowIfNull(pattern);

        var sb = new StringBuilder();

        sb.Append(InlineOptions(options));

        var matchWord = options.HasFlag(FindOptions.MatchWord);
        // Either a word boundary or a non-word neighbour is accepted at each edge, so patterns
        // starting or ending with punctuation still match; for example, "a.b" becomes
        // "(?i)(?:(?=\W)|\b)(a\.b)(?:(?<=\W)|\b)".
        if (matchWord)
            sb.Append("(?:(?=\\W)|\\b)");

        sb.Append('(');

        if (options.HasFlag(FindOptions.RegularExpression))
            sb.Append(pattern);
        else
            sb.Append(Regex.Escape(pattern));

        sb.Append(')');

        if (matchWord)
            sb.Append("(?:(?<=\\W)|\\b)");

        return sb.ToString();
    }

    private static string InlineOptions(FindOptions options)
    {
        var sb = new StringBuilder();

        if (!options.HasFlag(FindOptions.CaseSensitive))
            sb.Append('i');

        if (options.HasFlag(FindOptions.MultiLine))
            sb.Append('m');

        // Case-insensitive multiline gives "(?im)", and case-sensitive single-line gives an empty
        // prefix.
        if (sb.Length > 0)
            return $"(?{sb})";

        return string.Empty;
    }
}
