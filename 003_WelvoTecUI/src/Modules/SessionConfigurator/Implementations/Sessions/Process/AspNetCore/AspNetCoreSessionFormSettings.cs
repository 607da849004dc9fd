/*
 * User-scoped settings for the ASP.NET Core session form, added on top of the process session
 * settings. There are six lists of recently used values: executable paths, arguments, working
 * directories, environments, application URLs and browser URLs. Two flags control warnings about
 * an empty or incorrect browser URL, and both default to true.
 */
using System.Configuration;
using FluentValidation;
using WelvoTec.UI.Core;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.AspNetCore;

internal class AspNetCoreSessionFormSettings : ProcessSessionFormSettings, IAspNetCoreSessionFormSettings
{
    /// <summary>
    /// The recent-value lists have no setter, so callers change the returned collection in place
    /// instead of assigning a new one.
    /// </summary>
    [UserScopedSetting]
    public BindableCollection<string> RecentExecutablePaths
        => GetOrCreateValue<BindableCollection<string>>();

    [UserScopedSetting]
    public BindableCollection<string> RecentArguments
        => GetOrCreateValue<BindableCollection<string>>();
    
    [UserScopedSetting]
    public BindableCollection<string> RecentWorkingDirectories
        => GetOrCreateValue<BindableCollection<string>>();
    
    [UserScopedSetting]
    public BindableCollection<string> RecentEnvironments
        => GetOrCreateValue<BindableCollection<string>>();
    
    [UserScopedSetting]
    public BindableCollection<string> RecentApplicationUrls
        => GetOrCreateValue<BindableCollection<string>>();
    
    [UserScopedSetting]
    public BindableCollection<string> RecentBrowserUrls 
        => GetOrCreateValue<BindableCollection<string>>();
    
    /// <summary>
    /// The "True" default applies until a saved value exists. The indexer key is the property name,
    /// so renaming the property changes the stored setting key.
    /// </summary>
    [UserScopedSetting, DefaultSettingValue("True")]
    public bool WarnOnEmptyBrowserUrl
    {
        get => (bool)this[nameof(WarnOnEmptyBrowserUrl)];
        set => this[nameof(WarnOnEmptyBrowserUrl)] = value;
    }
    
    [UserScopedSetting, DefaultSettingValue("True")]
    public bool WarnOnIncorrectBrowserUrl
    {
        get => (bool)this[nameof(WarnOnIncorrectBrowserUrl)];
        set => this[nameof(WarnOnIncorrectBrowserUrl)] = value;
    }
}
