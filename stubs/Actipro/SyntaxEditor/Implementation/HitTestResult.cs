// Stand-in for ActiproSoftware's hit test result.
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Implementation;

public record HitTestResult(HitTestResultType Type, IEditorView? View, int Offset, ITextSnapshot? Snapshot) : IHitTestResult;
