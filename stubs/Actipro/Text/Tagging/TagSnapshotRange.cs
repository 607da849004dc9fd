// Stand-in for ActiproSoftware's tag with its snapshot range.
namespace ActiproSoftware.Text.Tagging;

public class TagSnapshotRange<T>(TextSnapshotRange snapshotRange, T tag) where T : ITag
{
    public TextSnapshotRange SnapshotRange { get; } = snapshotRange;

    public T Tag { get; } = tag;
}
