// Stand-in for ActiproSoftware's tag aggregator: gathers the tags of type T from the document and
// view taggers that the document's language provides.
using ActiproSoftware.Text;
using ActiproSoftware.Text.Tagging;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Implementation;

public sealed class TagAggregator<T>(ITextView view) : ITagAggregator<T> where T : ITag
{
    public IEnumerable<TagSnapshotRange<T>> GetTags(IEnumerable<TextSnapshotRange> snapshotRanges)
    {
        ArgumentNullException.ThrowIfNull(snapshotRanges);
        var ranges = new NormalizedTextSnapshotRangeCollection(snapshotRanges);
        if (view.SyntaxEditor.Document is not { } document)
        {
            return [];
        }
        var language = document.Language;
        var taggers = language.GetServices<ICodeDocumentTaggerProvider>().Select(p => p.GetTagger<T>(document))
            .Concat(language.GetServices<ITextViewTaggerProvider>().Select(p => p.GetTagger<T>(view)));
        return taggers.OfType<ITagger<T>>().SelectMany(t => t.GetTags(ranges, null)).ToList();
    }

    public void Dispose()
    {
    }
}
