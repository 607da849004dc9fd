// Stand-in for ActiproSoftware's highlighting style.
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation;

public class HighlightingStyle : IHighlightingStyle
{
    public Color? Background { get; set; }
}
