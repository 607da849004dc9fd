// Stand-in for ActiproSoftware's event arguments of a SyntaxEditor document change.
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class EditorDocumentChangedEventArgs(IEditorDocument? oldValue, IEditorDocument? newValue) : EventArgs
{
    public IEditorDocument? OldValue { get; } = oldValue;

    public IEditorDocument? NewValue { get; } = newValue;
}
