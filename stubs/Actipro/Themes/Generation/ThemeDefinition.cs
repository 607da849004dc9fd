// Stand-in for ActiproSoftware's generated theme definition (the stand-in generates no resources from it).
namespace ActiproSoftware.Windows.Themes.Generation;

public class ThemeDefinition
{
    public ThemeDefinition(string name)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
    }

    public string Name { get; }

    public ThemeIntent Intent { get; set; }

    public ColorPaletteKind ColorPaletteKind { get; set; }

    public ColorFamilyName ProgressColorFamilyName { get; set; }
}
