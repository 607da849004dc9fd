// Stand-in for ActiproSoftware's text snapshot: an immutable text split into lines at \r\n, \n or \r.
namespace ActiproSoftware.Text.Implementation;

public class TextSnapshot : ITextSnapshot
{
    public TextSnapshot(string text)
    {
        Text = text ?? throw new ArgumentNullException(nameof(text));
        var lines = new List<ITextSnapshotLine>();
        var start = 0;
        for (var i = 0; i <= text.Length; i++)
        {
            if (i == text.Length || text[i] is '\n' or '\r')
            {
                lines.Add(new Line(lines.Count, start, i));
                if (i < text.Length - 1 && text[i] == '\r' && text[i + 1] == '\n')
                {
                    i++;
                }
                start = i + 1;
            }
        }
        Lines = lines;
    }

    public string Text { get; }

    public int Length => Text.Length;

    public IReadOnlyList<ITextSnapshotLine> Lines { get; }

    public int PositionToOffset(TextPosition position)
    {
        var line = Lines[Math.Clamp(position.Line, 0, Lines.Count - 1)];
        return line.StartOffset + Math.Clamp(position.Character, 0, line.EndOffset - line.StartOffset);
    }

    public TextPosition OffsetToPosition(int offset)
    {
        offset = Math.Clamp(offset, 0, Length);
        var line = Lines.LastOrDefault(l => l.StartOffset <= offset) ?? Lines[0];
        return new TextPosition(line.Index, Math.Min(offset, line.EndOffset) - line.StartOffset);
    }

    public TextRange PositionRangeToTextRange(TextPositionRange positionRange)
        => new(PositionToOffset(positionRange.StartPosition), PositionToOffset(positionRange.EndPosition));

    private sealed record Line(int Index, int StartOffset, int EndOffset) : ITextSnapshotLine;
}
