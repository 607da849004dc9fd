/*
 * Stores per-user settings for the IIS session form: a list of recently used browser URLs and two
 * browser URL warning switches, both on by default.
 */
using System.Configuration;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal class IISSessionFormSettings : SessionFormSettings, IIISSessionFormSettings
{
    [UserScopedSetting]
    public BindableCollection<string> RecentBrowserUrls =>
        GetOrCreateValue<BindableCollection<string>>(nameof(RecentBrowserUrls));
    
    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool WarnOnEmptyBrowserUrl
    {
        // Reads the value by property name. The cast expects the stored value to be a bool.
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
