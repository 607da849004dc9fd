using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// Session configurator dialog settings.
/// </summary>
internal class SessionConfiguratorDialogSettings : DialogSettings, ISessionConfiguratorDialogSettings
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SessionConfiguratorDialogSettings"/> class.
    /// </summary>
    public SessionConfiguratorDialogSettings()
        : base(1000, 800)
    {
    }
}
