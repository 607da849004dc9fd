// Stand-in for ActiproSoftware's provider of document taggers (a language service).
namespace ActiproSoftware.Text.Tagging;

public interface ICodeDocumentTaggerProvider
{
    ITagger<T>? GetTagger<T>(ICodeDocument document) where T : ITag;
}
