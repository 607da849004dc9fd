// Stand-in for ActiproSoftware's theme catalog: the resource dictionaries that belong to themes.
namespace ActiproSoftware.Windows.Themes;

public abstract class ThemeCatalogBase
{
    public abstract IEnumerable<ThemedResourceDictionaryReference> DictionaryReferences { get; }
}
