// Stand-in for ActiproSoftware's text document.
namespace ActiproSoftware.Text;

public interface ITextDocument
{
    event EventHandler? TextChanged;

    ITextSnapshot CurrentSnapshot { get; }

    bool IsReadOnly { get; set; }

    void SetText(string text);
}
