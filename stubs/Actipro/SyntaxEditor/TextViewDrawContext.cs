// Stand-in for ActiproSoftware's drawing context of a text view (margins draw with WPF instead).
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class TextViewDrawContext(DrawingContext drawingContext)
{
    public DrawingContext DrawingContext { get; } = drawingContext;
}
