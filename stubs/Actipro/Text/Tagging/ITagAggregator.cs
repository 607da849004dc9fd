// Stand-in for ActiproSoftware's tag aggregator: the tags of one type from all taggers of a view.
namespace ActiproSoftware.Text.Tagging;

public interface ITagAggregator<T> : IDisposable where T : ITag
{
    IEnumerable<TagSnapshotRange<T>> GetTags(IEnumerable<TextSnapshotRange> snapshotRanges);
}
