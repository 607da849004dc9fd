// Stand-in for ActiproSoftware's event arguments of a text area layout pass.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class TextViewTextAreaLayoutEventArgs(
    ITextView view,
    IReadOnlyList<ITextViewLine> addedOrUpdatedViewLines,
    IReadOnlyList<ITextViewLine> removedViewLines,
    IReadOnlyList<ITextViewLine> translatedViewLines) : EventArgs
{
    public ITextView View { get; } = view;

    public IReadOnlyList<ITextViewLine> AddedOrUpdatedViewLines { get; } = addedOrUpdatedViewLines;

    public IReadOnlyList<ITextViewLine> RemovedViewLines { get; } = removedViewLines;

    public IReadOnlyList<ITextViewLine> TranslatedViewLines { get; } = translatedViewLines;
}
