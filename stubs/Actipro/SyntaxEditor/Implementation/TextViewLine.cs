// Stand-in for ActiproSoftware's laid-out line of a view: one line of the editor's text box.
using System.Windows;
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Implementation;

public class TextViewLine(TextPosition startPosition) : ITextViewLine
{
    public Rect Bounds { get; internal set; }

    public TextPosition StartPosition { get; } = startPosition;
}
