/*
 * Persists the thread selector's per-user layout: the widths of the name, id, selected-time and
 * total-time columns, plus the list of recent search texts. Each width is read and written through
 * the settings indexer under its own property name. Its default is given as a string, which the
 * settings system converts to double.
 */
using System.CodeDom.Compiler;
using System.Configuration;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal class ThreadSelectorSettings : ApplicationSettings, IThreadSelectorSettings
{
    [UserScopedSetting, DefaultSettingValue("48")]
    public double NameColumnWidth
    {
        get => (double)this["NameColumnWidth"];
        set => this["NameColumnWidth"] = value;
    }

    [UserScopedSetting, DefaultSettingValue("12")]
    public double IdColumnWidth
    {
        get => (double)this["IdColumnWidth"];
        set => this["IdColumnWidth"] = value;
    }
    
    [UserScopedSetting, DefaultSettingValue("20")]
    public double SelectedTimeColumnWidth
    {
        get => (double)this["SelectedTimeColumnWidth"];
        set => this["SelectedTimeColumnWidth"] = value;
    }

    [UserScopedSetting, DefaultSettingValue("20")]
    public double TotalTimeColumnWidth
    {
        get => (double)this["TotalTimeColumnWidth"];
        set => this["TotalTimeColumnWidth"] = value;
    }

    /// <summary>
    /// Exposed to the search model as its RecentSearchTexts list.
    /// </summary>
    [UserScopedSetting]
    public BindableCollection<string> RecentSearchTexts => GetOrCreateValue<BindableCollection<string>>(nameof(RecentSearchTexts));
}
