using System.Text;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// A thread safe text buffer.
/// </summary>
internal class ConcurrentLineBuffer
{
    private readonly Queue<string> lines = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="ConcurrentLineBuffer"/> class.
    /// </summary>
    /// <param name="maxLineCount">
    /// The maximum number of lines to store.
    /// </param>
    public ConcurrentLineBuffer(int maxLineCount)
    {
        // Zero is allowed and means every appended line is dropped at once.
        if (maxLineCount < 0)
        {
            throw Argument.Negative(maxLineCount);
        }

        MaxLineCount = maxLineCount;
    }

    /// <summary>
    /// Gets the maximum number of lines that are kept.
    /// </summary>
    public int MaxLineCount { get; }

    /// <summary>
    /// Appends a line to the list.
    /// </summary>
    public void AppendLine(string line)
    {
        ArgumentNullException.ThrowIfNull(line);

        lock (lines)
        {
            // We limit the number of lines to keep memory usage under control. This could be an issue with long-running
            // ASP.NET Core servers, because they could run for hours or days if not restarted, and would then accumulate 
            // and keep in memory large numbers of lines sent to standard output.
            lines.Enqueue(line);
            // The oldest lines are evicted first. With a maximum of 3, appending a fourth line
            // drops the first.
            while (lines.Count > MaxLineCount)
            {
                lines.Dequeue();
            }
        }
    }

    /// <summary>
    /// Returns a string with all lines separated by newline characters.
    /// </summary>
    public override string ToString()
    {
        var sb = new StringBuilder();
        // The snapshot is taken under the same lock as AppendLine, so no line is seen
        // half-evicted. Each line ends with Environment.NewLine.
        lock (lines)
        {
            foreach (string line in lines)
            {
                sb.AppendLine(line);
            }
        }

        return sb.ToString();
    }
}
