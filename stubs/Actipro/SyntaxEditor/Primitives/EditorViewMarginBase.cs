// Stand-in for ActiproSoftware's base class of margin controls: the margin's view (the stand-in's
// own margins do not derive from it).
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Primitives;

public abstract class EditorViewMarginBase(IEditorView view) : Control
{
    public IEditorView View { get; } = view ?? throw new ArgumentNullException(nameof(view));
}
