/*
 * Holds the fixed theme entries and decides which of them users can choose.
 */
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Theme.Implementations;

internal static class ThemeInfos
{
    public static IThemeInfo[] GetSelectable()
    {
        // High contrast is left out of the choices; ThemeService passes it when registering
        // automatic themes.
        return [ Auto, Light, Dark ];
    }

    public static ThemeInfo Auto { get; } = new ThemeInfo(Strings.AutoThemeTitle, null);

    public static ThemeInfo Light { get; } = new ThemeInfo(Strings.LightThemeTitle, "CustomLight");

    public static ThemeInfo Dark { get; } = new ThemeInfo(Strings.DarkThemeTitle, "CustomDark");

    public static ThemeInfo HighContrast { get; } = new ThemeInfo(Strings.HighContrastThemeTitle, "HighContrast");
}
