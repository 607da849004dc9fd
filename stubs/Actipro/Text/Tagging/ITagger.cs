// Stand-in for ActiproSoftware's tagger: gives the tags over ranges of text.
namespace ActiproSoftware.Text.Tagging;

public interface ITagger<T> where T : ITag
{
    event EventHandler? TagsChanged;

    IEnumerable<TagSnapshotRange<T>> GetTags(NormalizedTextSnapshotRangeCollection snapshotRanges, object? parameter);
}
