/*
 * Holds the user-scoped settings of the IIS Express session form. These are four recent-value
 * string lists, which the form wraps in read-only views and appends to when saving, and two
 * warning switches.
 */
using System.Configuration;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

class IISExpressSessionFormSettings : ProcessSessionFormSettings, IIISExpressSessionFormSettings
{
    [UserScopedSetting]
    public BindableCollection<string> RecentApplicationAssemblyPaths
    {
        // Each list is read through GetOrCreateValue keyed by its property name. There is no
        // setter, so callers change the returned collection in place.
        get => GetOrCreateValue<BindableCollection<string>>(nameof(RecentApplicationAssemblyPaths));
    }

    [UserScopedSetting]
    public BindableCollection<string> RecentApplicationHostConfigPaths
    {
        get => GetOrCreateValue<BindableCollection<string>>(nameof(RecentApplicationHostConfigPaths));
    }

    [UserScopedSetting]
    public BindableCollection<string> RecentEnvironments
    {
        get => GetOrCreateValue<BindableCollection<string>>(nameof(RecentEnvironments));
    }

    [UserScopedSetting]
    public BindableCollection<string> RecentBrowserUrls
    {
        get => GetOrCreateValue<BindableCollection<string>>(nameof(RecentBrowserUrls));
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool WarnOnEmptyBrowserUrl
    {
        get => (bool)this[nameof(WarnOnEmptyBrowserUrl)];
        set => this[nameof(WarnOnEmptyBrowserUrl)] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool WarnOnIncorrectBrowserUrl
    {
        get => (bool)this[nameof(WarnOnIncorrectBrowserUrl)];
        set => this[nameof(WarnOnIncorrectBrowserUrl)] = value;
    }
}
