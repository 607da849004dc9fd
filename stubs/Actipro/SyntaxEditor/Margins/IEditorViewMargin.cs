// Stand-in for ActiproSoftware's editor view margin (a strip beside the text, ordered by Orderings).
using System.Windows;
using ActiproSoftware.Text.Utility;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;

public interface IEditorViewMargin : IOrderable
{
    EditorViewMarginPlacement Placement { get; }

    Visibility Visibility { get; }

    FrameworkElement VisualElement { get; }

    void Draw(TextViewDrawContext context);
}
