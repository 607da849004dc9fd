// Stand-in for ActiproSoftware's colour palette: per classification key colours for a theme (the
// stand-in editor records them and highlights nothing).
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;

public class ColorPalette
{
    private readonly Dictionary<string, Color> foregrounds = [];

    public void SetForeground(string key, Color color)
    {
        ArgumentNullException.ThrowIfNull(key);
        foregrounds[key] = color;
    }
}
