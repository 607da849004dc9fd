/*
 * Keeps the key of the last used session form as a user-scoped setting, read and written through
 * the base indexer under the property's own name.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// Session configurator settings.
/// </summary>
internal class SessionConfiguratorSettings : ApplicationSettings, ISessionConfiguratorSettings
{
    /// <inheritdoc/>
    [UserScopedSetting]
    public string? ActiveSessionFormKey
    {
        get => (string)this[nameof(ActiveSessionFormKey)];
        set => this[nameof(ActiveSessionFormKey)] = value;
    }
}
