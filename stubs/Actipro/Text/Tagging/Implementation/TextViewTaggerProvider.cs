// Stand-in for ActiproSoftware's TextViewTaggerProvider: a language service that makes one tagger
// of TTagger per view (TTagger has a constructor taking the view).
using System.Runtime.CompilerServices;
using ActiproSoftware.Windows.Controls.SyntaxEditor;

namespace ActiproSoftware.Text.Tagging.Implementation;

public class TextViewTaggerProvider<TTagger>(Type taggerType) : ITextViewTaggerProvider where TTagger : class
{
    private readonly ConditionalWeakTable<ITextView, TTagger> taggers = [];

    public Type TaggerType { get; } = taggerType ?? throw new ArgumentNullException(nameof(taggerType));

    public ITagger<T>? GetTagger<T>(ITextView view) where T : ITag
    {
        ArgumentNullException.ThrowIfNull(view);
        return taggers.GetValue(view, v => (TTagger)Activator.CreateInstance(TaggerType, v)!) as ITagger<T>;
    }
}
