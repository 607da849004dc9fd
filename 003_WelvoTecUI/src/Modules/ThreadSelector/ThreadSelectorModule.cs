using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Shell.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Implementations;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Views;

namespace WelvoTec.UI.Modules.ThreadSelector;

/// <summary>
/// Module to configure thread selector services.
/// </summary>
internal class ThreadSelectorModule : ApplicationModule
{
    /// <summary>
    /// Configures services of this module.
    /// </summary>
    /// <param name="services">Services to be configured.</param>
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Settings are registered through AddSettings, while the other services are transient and
        // get a new instance on each resolve.
        services.AddSettings<IThreadSelectorSettings, ThreadSelectorSettings>();
        services.AddTransient<IThreadSelectorSearchModel, ThreadSelectorSearchModel>();
        services.AddTransient<IThreadSelectorTreeSource, ThreadSelectorTreeSource>();
        services.AddTransient<IThreadSelectorViewModel, ThreadSelectorViewModel>();
        services.AddTransient<ThreadSelectorView>();
    }

    /// <summary>
    /// Called when the registered services are initialized.
    /// </summary>
    /// <param name="services">Initialized services.</param>
    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // The view is resolved once at startup and placed in the shell region, so that single view
        // and its view model last for the session.
        services.GetRequiredService<IShellRegions>().ThreadSelector = services.GetRequiredService<ThreadSelectorView>();
    }
}
