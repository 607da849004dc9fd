// Stand-in for ActiproSoftware's document shown by a SyntaxEditor.
namespace ActiproSoftware.Text;

public interface IEditorDocument : ICodeDocument
{
}
