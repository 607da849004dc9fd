/*
 * Wires the call context tool into the application. ConfigureServices registers keyed call grid
 * settings, the tool controller, a keyed item menu provider and a transient toolbar view model.
 * OnInitialized then resolves the controller and switches it on. The settings, controller and menu
 * provider all use ServiceKey, which ties the three together.
 */
using Microsoft.Extensions.DependencyInjection;

using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CallContext.Implementations;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallContext;

internal class CallContextModule : ApplicationModule
{
    /// <summary>
    /// typeof yields the same Type instance on every read, so each registration and lookup uses an
    /// equal key.
    /// </summary>
    private static object ServiceKey => typeof(CallContextModule);

    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Register settings
        services.AddSettings<ICallGridSettings, CallGridSettings>(null, "CallContextList", ServiceKey);

        // Register tool services
        services.AddSingleton<ICallContextToolController>(s => new CallContextToolController(s, ServiceKey));
        services.AddKeyedSingleton<ITreeListItemMenuProvider, CallContextItemMenuProvider>(ServiceKey);

        // Register view model factories
        services.AddTransient<ICallContextToolBarViewModel, CallContextToolBarViewModel>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Activate the tool controller
        services.GetRequiredService<ICallContextToolController>().IsActive = true;
    }
}
