/*
 * Splits one command-line string into separate arguments in a single left-to-right pass. Three
 * flags carry state between characters: whether the previous character was an unconsumed
 * backslash, whether the scan is inside double quotes, and whether the current argument contained
 * any quote. Whitespace outside quotes ends an argument. For example, a "b c" \"d gives a, b c and
 * "d.
 */
using System.Text;

namespace WelvoTec.Foundation.Common;

public static class ProfilerUtility
{
    public static string[] SplitCommandLineArguments(string arguments)
    {
        ArgumentNullException.ThrowIfNull(arguments);

        var result = new List<string>();

        var builder = new StringBuilder();

        var escaped = false;
        var inQuotes = false;
        // Set by any unescaped quote, so that an argument like "" with no characters still counts
        // and is emitted as an empty string.
        var quoted = false;

        // Starts as '\0' so the first character's predecessor can never look like a quote.
        var current = '\0';

        for (var i = 0; i < arguments.Length; i++)
        {
            var last = current;
            current = arguments[i];

            if (current == '\\' && !escaped)
            {
                // The backslash is held back rather than appended; what follows decides whether it
                // is dropped or kept.
                escaped = true;
            }
            else if (current == '\\' && escaped)
            {
                // Two backslashes collapse to one: \\ yields \.
                builder.Append(current);
                escaped = false;
            }
            else if (current == '"' && !escaped)
            {
                inQuotes = !inQuotes;
                quoted = true;

                // A quote that reopens quoting right after a closing quote emits a literal quote,
                // so "a""b" yields a"b.
                if (inQuotes && last == '"')
                {
                    builder.Append(current);
                }
            }
            else if (current == '"' && escaped)
            {
                builder.Append(current);
                escaped = false;
            }
            else if (char.IsWhiteSpace(current) && !inQuotes)
            {
                // A backslash before whitespace is not an escape and is kept as is.
                if (escaped)
                {
                    builder.Append('\\');
                    escaped = false;
                }

                // Runs of whitespace produce no empty arguments, because the builder is empty and
                // nothing was quoted.
                if (builder.Length > 0 || quoted)
                {
                    result.Add(builder.ToString());
                }

                builder.Clear();
                quoted = false;
            }
            else
            {
                if (escaped)
                {
                    // A backslash before any other character is kept, so \x stays \x.
                    builder.Append('\\');
                    escaped = false;
                }

                builder.Append(current);
            }
        }

        // A trailing backslash at the end of input is kept literally.
        if (escaped)
        {
            builder.Append('\\');
        }

        // Flushes the last argument, which has no trailing whitespace to end it.
        if (builder.Length > 0 || quoted)
        {
            result.Add(builder.ToString());
        }

        return result.ToArray();
    }
}
