// Stand-in for ActiproSoftware's scroll target of a text view: the stand-in scrolls the position's
// line into view and takes no anchor placement, offsets or past-the-end setting from it.
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class TextViewScrollState
{
    public TextViewScrollState(TextPosition position, TextViewVerticalAnchorPlacement verticalAnchorPlacement, double verticalAnchorOffset, double horizontalAmount)
    {
        Position = position;
    }

    public TextPosition Position { get; }

    public bool CanScrollPastDocumentEnd { get; set; }
}
