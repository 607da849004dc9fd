// Stand-in for ActiproSoftware's CodeDocumentTaggerProvider: a language service that makes one
// tagger of TTagger per document (TTagger has a constructor taking the document).
using System.Runtime.CompilerServices;

namespace ActiproSoftware.Text.Tagging.Implementation;

public class CodeDocumentTaggerProvider<TTagger>(Type taggerType) : ICodeDocumentTaggerProvider where TTagger : class
{
    private readonly ConditionalWeakTable<ICodeDocument, TTagger> taggers = [];

    public Type TaggerType { get; } = taggerType ?? throw new ArgumentNullException(nameof(taggerType));

    public ITagger<T>? GetTagger<T>(ICodeDocument document) where T : ITag
    {
        ArgumentNullException.ThrowIfNull(document);
        return taggers.GetValue(document, d => (TTagger)Activator.CreateInstance(TaggerType, d)!) as ITagger<T>;
    }
}
