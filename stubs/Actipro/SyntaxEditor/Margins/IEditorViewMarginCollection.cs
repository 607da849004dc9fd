// Stand-in for ActiproSoftware's collection of margins.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;

public interface IEditorViewMarginCollection : IList<IEditorViewMargin>
{
}
