/*
 * Stores the code editor's column widths and code path mappings as user-scoped application
 * settings.
 */
using System.Configuration;

using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeEditorSettings : ApplicationSettings, ICodeEditorSettings
{
    /// <summary>
    /// Each width is read and written through the settings indexer under a key string equal to the
    /// property name, so both must change together. The default comes from the attribute text.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("45")]
    public double LineNumberColumnWidth
    {
        get => (double)this["LineNumberColumnWidth"];
        set => this["LineNumberColumnWidth"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("125")]
    public double ElapsedTimeColumnWidth
    {
        get => (double)this["ElapsedTimeColumnWidth"];
        set => this["ElapsedTimeColumnWidth"] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("125")]
    public double HitCountColumnWidth
    {
        get => (double)this["HitCountColumnWidth"];
        set => this["HitCountColumnWidth"] = value;
    }

    /// <summary>
    /// There is no setter, so callers change the returned collection in place.
    /// </summary>
    [UserScopedSetting]
    public BindableCollection<CodePathMapping> CodePathMappings =>
        GetOrCreateValue<BindableCollection<CodePathMapping>>(nameof(CodePathMappings));
}
