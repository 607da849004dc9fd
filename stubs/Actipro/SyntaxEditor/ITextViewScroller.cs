// Stand-in for ActiproSoftware's text view scroller.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface ITextViewScroller
{
    void ScrollTo(TextViewScrollState scrollState);
}
