// Stand-in for ActiproSoftware's application-wide registry of highlighting styles by classification
// type (the stand-in editor records them and highlights nothing).
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;

public class AmbientHighlightingStyleRegistry
{
    private readonly Dictionary<string, (IClassificationType Type, IHighlightingStyle Style)> styles = [];

    public static AmbientHighlightingStyleRegistry Instance { get; } = new();

    public ColorPalette DarkColorPalette { get; } = new();

    public void Register(IClassificationType classificationType, IHighlightingStyle style)
    {
        ArgumentNullException.ThrowIfNull(classificationType);
        ArgumentNullException.ThrowIfNull(style);
        styles[classificationType.Key] = (classificationType, style);
    }
}
