// Stand-in for ActiproSoftware's margin factory: makes the margins of a view.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;

public interface IEditorViewMarginFactory
{
    IEditorViewMarginCollection CreateMargins(IEditorView view);
}
