// Stand-in for ActiproSoftware's text range within a snapshot.
namespace ActiproSoftware.Text;

public readonly record struct TextSnapshotRange(ITextSnapshot Snapshot, TextRange TextRange)
{
    public TextSnapshotRange(ITextSnapshot snapshot, int offset) : this(snapshot, new TextRange(offset))
    {
    }

    public int StartOffset => TextRange.StartOffset;

    public int EndOffset => TextRange.EndOffset;
}
