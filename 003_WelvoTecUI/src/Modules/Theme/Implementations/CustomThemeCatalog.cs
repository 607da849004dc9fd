/*
 * Supplies the theme manager with one resource dictionary each for the light, dark and high
 * contrast themes, each bound to its theme name. The list is built once in the constructor and
 * exposed unchanged.
 */
using System.Collections.Immutable;
using ActiproSoftware.Windows.Themes;
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Theme.Implementations;

internal class CustomThemeCatalog : ThemeCatalogBase
{
    public CustomThemeCatalog()
    {
        // Copying into an immutable array means every enumeration returns the same three
        // references instead of rebuilding them.
        DictionaryReferences = CreateDictionaryReferences().ToImmutableArray();
    }

    public override IEnumerable<ThemedResourceDictionaryReference> DictionaryReferences { get; }

    private static IEnumerable<ThemedResourceDictionaryReference> CreateDictionaryReferences()
    {
        return
        [
            CreateDictionaryReference(ThemeInfos.Light, "/Resources/Styles/Theme/Light.xaml"),
            CreateDictionaryReference(ThemeInfos.Dark, "/Resources/Styles/Theme/Dark.xaml"),
            CreateDictionaryReference(ThemeInfos.HighContrast, "/Resources/Styles/Theme/HighContrast.xaml")
        ];
    }

    private static ThemedResourceDictionaryReference CreateDictionaryReference(IThemeInfo theme, string resourceDictionaryUri)
    {
        // Each reference lists exactly one theme name, so its dictionary applies only to that
        // theme.
        return new ThemedResourceDictionaryReference
        {
            Themes = [ theme.ThemeName ],
            LocationUri = new Uri(resourceDictionaryUri, UriKind.Relative)
        };
    }
}
