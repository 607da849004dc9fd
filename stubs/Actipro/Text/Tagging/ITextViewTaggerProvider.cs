// Stand-in for ActiproSoftware's provider of view taggers (a language service).
using ActiproSoftware.Windows.Controls.SyntaxEditor;

namespace ActiproSoftware.Text.Tagging;

public interface ITextViewTaggerProvider
{
    ITagger<T>? GetTagger<T>(ITextView view) where T : ITag;
}
