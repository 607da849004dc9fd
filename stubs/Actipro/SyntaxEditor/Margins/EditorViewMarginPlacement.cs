// Stand-in for ActiproSoftware's margin placement.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;

public enum EditorViewMarginPlacement
{
    Left,
    Right
}
