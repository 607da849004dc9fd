/*
 * Registers the core services in the dependency container and later runs post-build
 * initialization. Both steps null-check their argument and then hand off to CoreServiceSetup.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services;

namespace WelvoTec.UI.Core;

internal static class CoreSetup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Transient registrations, so each resolution creates a new lock or state container
        // instance.
        services.AddTransient<IBindableLock, BindableLock>();
        services.AddTransient<IStateContainer, StateContainer>();
        services.AddFunc<IStateContainer>();

        CoreServiceSetup.ConfigureServices(services);
    }

    public static void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        CoreServiceSetup.OnInitialized(services);
    }
}
