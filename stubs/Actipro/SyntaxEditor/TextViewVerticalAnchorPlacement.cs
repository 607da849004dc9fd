// Stand-in for ActiproSoftware's vertical placement of a scroll anchor.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public enum TextViewVerticalAnchorPlacement
{
    Bottom
}
