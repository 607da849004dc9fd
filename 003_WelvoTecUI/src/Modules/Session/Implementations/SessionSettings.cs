using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Session.Interfaces;
namespace WelvoTec.UI.Modules.Session.Implementations;

/// <summary>
///   The profiler session settings.
/// </summary>
internal class SessionSettings : ApplicationSettings, ISessionSettings
{
    /// <summary>
    ///   The temporary profiler database directory.
    /// </summary>
    [UserScopedSetting]
    public string? TemporaryDatabaseDirectory
    {
        // The setting has no default value, so it reads as null until a directory is stored.
        get => (string?)this[nameof(TemporaryDatabaseDirectory)];
        set => this[nameof(TemporaryDatabaseDirectory)] = value;
    }

    /// <summary>
    ///   <c>true</c> if the select time range hint has already been displayed; <c>false</c> otherwise.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool SelectTimeRangeHintDisplayed
    {
        get => (bool)this[nameof(SelectTimeRangeHintDisplayed)];
        set => this[nameof(SelectTimeRangeHintDisplayed)] = value;
    }
}
