// Stand-in for ActiproSoftware's drawing context of a text view (the stand-in editor draws with
// WPF elements and never calls a margin's Draw).
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class TextViewDrawContext
{
}
