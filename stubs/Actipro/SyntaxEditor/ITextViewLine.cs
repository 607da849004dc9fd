// Stand-in for ActiproSoftware's laid-out line of a text view.
using System.Windows;
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface ITextViewLine
{
    /// <summary>The line's bounds in the text area, relative to the top of the view.</summary>
    Rect Bounds { get; }

    TextPosition StartPosition { get; }
}
