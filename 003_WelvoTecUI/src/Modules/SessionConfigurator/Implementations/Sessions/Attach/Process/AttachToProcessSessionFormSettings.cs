using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach.Process;

/// <summary>
/// Provides the settings of the <see cref="AttachToProcessSessionForm"/>.
/// </summary>
internal class AttachToProcessSessionFormSettings() : AttachSessionFormSettings, IAttachToProcessSessionFormSettings
{
    /// <summary>
    /// Gets the recent search texts.
    /// </summary>
    [UserScopedSetting]
    public BindableCollection<string> RecentSearchTexts
    {
        // The collection is created on first access and stored, so changes made through Add or
        // Remove are kept in the per-user settings.
        get { return this.GetOrCreateValue<BindableCollection<string>>("RecentSearchTexts"); }
    }

    /// <summary>
    /// Gets or sets the process name fragment to search for.
    /// </summary>
    [UserScopedSetting]
    public string SearchText
    {
        // There is no default value, so this cast may yield null until a value has been saved.
        get { return ((string)this["SearchText"]); }
        set { this["SearchText"] = value; }
    }

    /// <summary>
    /// Gets or sets the width of the <see cref="IProcessItem.Name"/> column.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("240")]
    public double NameColumnWidth
    {
        // The default string "240" is converted to a double by the settings provider; reading back
        // an unsaved value gives 240.0.
        get { return ((double)this["NameColumnWidth"]); }
        set { this["NameColumnWidth"] = value; }
    }

    /// <summary>
    /// Gets or sets the width of the <see cref="IProcessItem.ProcessId"/> column.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("60")]
    public double ProcessIdColumnWidth
    {
        get { return ((double)this["ProcessIdColumnWidth"]); }
        set { this["ProcessIdColumnWidth"] = value; }
    }

    /// <summary>
    /// Gets or sets the width of the <see cref="IProcessItem.Description"/> column.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("460")]
    public double DescriptionColumnWidth
    {
        get { return ((double)this["DescriptionColumnWidth"]); }
        set { this["DescriptionColumnWidth"] = value; }
    }

    /// <summary>
    /// Gets or sets the width of the <see cref="IProcessItem.Type"/> column.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("60")]
    public double TypeColumnWidth
    {
        get { return ((double)this["TypeColumnWidth"]); }
        set { this["TypeColumnWidth"] = value; }
    }

    /// <summary>
    /// Gets the list of <see cref="SerializableSortDescription"/>.
    /// </summary>
    [UserScopedSetting]
    public BindableCollection<SerializableSortDescription> ProcessSortDescriptions
    {
        // Sort descriptions are kept as a serializable type so that the user's column sort order
        // survives a restart.
        get { return this.GetOrCreateValue<BindableCollection<SerializableSortDescription>>("ProcessSortDescriptions"); }
    }
}
