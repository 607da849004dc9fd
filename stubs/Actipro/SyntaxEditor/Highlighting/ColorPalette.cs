// Stand-in for ActiproSoftware's colour palette: per classification key colours that replace a style's colours in a theme.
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

    public Color? GetForeground(string key) => foregrounds.TryGetValue(key, out var color) ? color : null;
}
