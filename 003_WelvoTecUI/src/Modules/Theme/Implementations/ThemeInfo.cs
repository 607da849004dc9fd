/*
 * Immutable pair of a display title, which must not be null, and a theme name, where null marks
 * the automatic choice.
 */
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Theme.Implementations;

internal class ThemeInfo : IThemeInfo
{
    public ThemeInfo(string title, string? themeName)
    {
        Title = title ?? throw new ArgumentNullException(nameof(title));
        ThemeName = themeName;
    }

    public string Title { get; }

    public string? ThemeName { get; }
}
