// Stand-in for ActiproSoftware's highlighting style of a classification type.
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;

public interface IHighlightingStyle
{
    Color? Background { get; }
}
