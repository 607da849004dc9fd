/*
 * Stores the chosen theme name as a per-user application setting; null stands for the automatic
 * theme.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Theme.Implementations;

internal class ThemeSettings : ApplicationSettings, IThemeSettings
{
    [UserScopedSetting]
    public string? ThemeName
    {
        get { return (string?)this["ThemeName"]; }
        set { this["ThemeName"] = value; }
    }
}
