// Stand-in for ActiproSoftware's hit test result type.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public enum HitTestResultType
{
    None,
    Text
}
