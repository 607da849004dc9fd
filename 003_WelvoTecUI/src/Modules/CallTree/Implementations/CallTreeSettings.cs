/*
 * Holds the user-scoped choice of whether stack highlighting is on, stored through the settings
 * base indexer under the property name and defaulting to true.
 */
namespace WelvoTec.UI.Modules.CallTree.Implementations;

using System.Configuration;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Core.Settings;

/// <summary>
/// Provides settings for the call tree tool.
/// </summary>
internal class CallTreeSettings : ApplicationSettings, ICallTreeSettings
{
    /// <inheritdoc />
    [UserScopedSetting]
    [DefaultSettingValue("True")]
    public bool IsStackHighlightingEnabled
    {
        get => (bool)this[nameof(IsStackHighlightingEnabled)];
        set => this[nameof(IsStackHighlightingEnabled)] = value;
    }
}
