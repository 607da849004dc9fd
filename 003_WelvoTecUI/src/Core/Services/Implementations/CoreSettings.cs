/*
 * Persists the recently used documents as a single user-scoped string setting, read and written
 * through the ApplicationSettings indexer under the property's name.
 */
using System.Configuration;
using System.Runtime.CompilerServices;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class CoreSettings : ApplicationSettings, ICoreSettings
{
    [UserScopedSetting]
    public string RecentDocuments
    {
        get => (string)this[nameof(RecentDocuments)];
        set => this[nameof(RecentDocuments)] = value;
    }
}
