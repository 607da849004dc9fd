// Stand-in for ActiproSoftware's collection of margins.
using System.Collections.ObjectModel;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Margins.Implementation;

public class EditorViewMarginCollection : Collection<IEditorViewMargin>, IEditorViewMarginCollection
{
}
