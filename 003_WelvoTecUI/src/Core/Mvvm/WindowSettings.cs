/*
 * Per-user window placement stored as application settings: position, size and state. Left and Top
 * take a fixed attribute default, while size and state defaults come from the constructor, with
 * size capped to the maximized primary screen area minus 50 units.
 */
using System.Configuration;
using System.Globalization;
using System.Windows;
using WelvoTec.UI.Core.Settings;

namespace WelvoTec.UI.Core.Mvvm;

internal abstract class WindowSettings : ApplicationSettings, IWindowSettings
{
    protected WindowSettings(double defaultWidth, double defaultHeight, WindowState defaultWindowState = WindowState.Normal)
    {
        // Example: a default width of 2000 on a screen reporting 1920 gives 1870, written as an
        // invariant-culture string because setting defaults are text.
        Properties[nameof(Width)]!.DefaultValue = Math.Min(defaultWidth, SystemParameters.MaximizedPrimaryScreenWidth - 50).ToString(CultureInfo.InvariantCulture);
        Properties[nameof(Height)]!.DefaultValue = Math.Min(defaultHeight, SystemParameters.MaximizedPrimaryScreenHeight - 50).ToString(CultureInfo.InvariantCulture);
        // Stored by enum name, e.g. "Normal".
        Properties[nameof(WindowState)]!.DefaultValue = defaultWindowState.ToString();
    }

    [UserScopedSetting]
    [DefaultSettingValue(DefaultSettingValues.NaN)]
    public double Left
    {
        get => (double)this[nameof(Left)];
        set => this[nameof(Left)] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue(DefaultSettingValues.NaN)]
    public double Top
    {
        get => (double)this[nameof(Top)];
        set => this[nameof(Top)] = value;
    }

    [UserScopedSetting]
    public double Width
    {
        get => (double)this[nameof(Width)];
        set => this[nameof(Width)] = value;
    }

    [UserScopedSetting]
    public double Height
    {
        get => (double)this[nameof(Height)];
        set => this[nameof(Height)] = value;
    }

    [UserScopedSetting]
    public WindowState WindowState
    {
        get => (WindowState)this[nameof(WindowState)];
        set => this[nameof(WindowState)] = value;
    }
}
