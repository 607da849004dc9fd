// Stand-in for ActiproSoftware's EditorDocument: the text and language shown by a SyntaxEditor.
namespace ActiproSoftware.Text.Implementation;

public class EditorDocument : IEditorDocument
{
    private ITextSnapshot currentSnapshot;

    public EditorDocument()
    {
        currentSnapshot = new TextSnapshot(string.Empty);
        Language = new SyntaxLanguage("PlainText");
    }

    public event EventHandler? TextChanged;

    public ITextSnapshot CurrentSnapshot => currentSnapshot;

    public bool IsReadOnly { get; set; }

    public ISyntaxLanguage Language { get; set; }

    /// <summary>Replaces the whole text (also when read-only: the flag only guards editing by the user).</summary>
    public void SetText(string text)
    {
        ArgumentNullException.ThrowIfNull(text);
        currentSnapshot = new TextSnapshot(text);
        TextChanged?.Invoke(this, EventArgs.Empty);
    }
}
