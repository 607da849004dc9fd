// Stand-in for ActiproSoftware's immutable text snapshot of a document.
namespace ActiproSoftware.Text;

public interface ITextSnapshot
{
    string Text { get; }

    int Length { get; }

    IReadOnlyList<ITextSnapshotLine> Lines { get; }

    int PositionToOffset(TextPosition position);

    TextPosition OffsetToPosition(int offset);

    TextRange PositionRangeToTextRange(TextPositionRange positionRange);
}
