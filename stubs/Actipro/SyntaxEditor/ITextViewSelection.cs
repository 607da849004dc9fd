// Stand-in for ActiproSoftware's text view selection.
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface ITextViewSelection
{
    TextPosition CaretPosition { get; set; }
}
