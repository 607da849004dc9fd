// Stand-in for ActiproSoftware's hit test result.
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface IHitTestResult
{
    HitTestResultType Type { get; }

    IEditorView? View { get; }

    /// <summary>The text offset under the point, or -1.</summary>
    int Offset { get; }

    ITextSnapshot? Snapshot { get; }
}
