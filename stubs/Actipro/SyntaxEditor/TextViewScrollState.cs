// Stand-in for ActiproSoftware's scroll target of a text view.
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class TextViewScrollState(TextPosition position, TextViewVerticalAnchorPlacement verticalAnchorPlacement, double verticalAnchorOffset, double horizontalAmount)
{
    public TextPosition Position { get; } = position;

    public TextViewVerticalAnchorPlacement VerticalAnchorPlacement { get; } = verticalAnchorPlacement;

    public double VerticalAnchorOffset { get; } = verticalAnchorOffset;

    public double HorizontalAmount { get; } = horizontalAmount;

    public bool CanScrollPastDocumentEnd { get; set; }
}
