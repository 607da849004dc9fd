// Stand-in for ActiproSoftware's range of text offsets.
namespace ActiproSoftware.Text;

public readonly record struct TextRange(int StartOffset, int EndOffset)
{
    public TextRange(int offset) : this(offset, offset)
    {
    }

    public int Length => EndOffset - StartOffset;

    /// <summary>True when the ranges overlap, or an empty range lies within the other.</summary>
    public bool IntersectsWith(TextRange other)
        => StartOffset < other.EndOffset && other.StartOffset < EndOffset
           || Length == 0 && StartOffset >= other.StartOffset && StartOffset <= other.EndOffset
           || other.Length == 0 && other.StartOffset >= StartOffset && other.StartOffset <= EndOffset;
}
