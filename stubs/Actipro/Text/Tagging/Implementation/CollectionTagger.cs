// Stand-in for ActiproSoftware's CollectionTagger: a tagger over a list of tagged ranges that
// the owner adds and clears; changes inside CreateBatch() raise TagsChanged once.
using System.Collections;
using ActiproSoftware.Text.Utility;

namespace ActiproSoftware.Text.Tagging.Implementation;

public class CollectionTagger<T> : ITagger<T>, IEnumerable<TagSnapshotRange<T>> where T : ITag
{
    private readonly List<TagSnapshotRange<T>> tags = [];
    private int batchCount;
    private bool isChangePending;

    /// <summary>The key, orderings and language flag are the callers' description of the tagger; the stand-in needs none.</summary>
    public CollectionTagger(string key, IEnumerable<Ordering>? orderings, ICodeDocument document, bool isForLanguage)
    {
        ArgumentNullException.ThrowIfNull(key);
        Document = document ?? throw new ArgumentNullException(nameof(document));
    }

    public event EventHandler? TagsChanged;

    public ICodeDocument Document { get; private set; }

    public int Count => tags.Count;

    public void Add(TextSnapshotRange snapshotRange, T tag)
    {
        tags.Add(new TagSnapshotRange<T>(snapshotRange, tag));
        OnTagsChanged();
    }

    public void Clear()
    {
        tags.Clear();
        OnTagsChanged();
    }

    public IDisposable CreateBatch()
    {
        batchCount++;
        return new Batch(this);
    }

    public void ChangeDocument(ICodeDocument document)
    {
        Document = document ?? throw new ArgumentNullException(nameof(document));
        OnTagsChanged();
    }

    public void Close() => OnClosed();

    protected virtual void OnClosed()
    {
    }

    public IEnumerable<TagSnapshotRange<T>> GetTags(NormalizedTextSnapshotRangeCollection snapshotRanges, object? parameter)
    {
        ArgumentNullException.ThrowIfNull(snapshotRanges);
        return tags.Where(t => snapshotRanges.Any(r => r.TextRange.IntersectsWith(t.SnapshotRange.TextRange))).ToList();
    }

    public IEnumerator<TagSnapshotRange<T>> GetEnumerator() => tags.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    private void OnTagsChanged()
    {
        if (batchCount > 0)
        {
            isChangePending = true;
            return;
        }
        isChangePending = false;
        TagsChanged?.Invoke(this, EventArgs.Empty);
    }

    private sealed class Batch(CollectionTagger<T> owner) : IDisposable
    {
        private bool disposed;

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                if (--owner.batchCount == 0 && owner.isChangePending)
                {
                    owner.OnTagsChanged();
                }
            }
        }
    }
}
