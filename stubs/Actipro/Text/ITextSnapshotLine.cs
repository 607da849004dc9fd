// Stand-in for ActiproSoftware's line of a text snapshot.
namespace ActiproSoftware.Text;

public interface ITextSnapshotLine
{
    int Index { get; }

    int StartOffset { get; }

    /// <summary>The offset after the line's last character, before its line break.</summary>
    int EndOffset { get; }
}
