// Stand-in for ActiproSoftware's generated theme colour palette kind.
namespace ActiproSoftware.Windows.Themes.Generation;

public enum ColorPaletteKind
{
    Neutral
}
