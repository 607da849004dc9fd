/*
 * Registers the call list module's settings, factories, menu provider, tool controller and toolbar
 * view model with the dependency injection container, then switches the controller on once the
 * application is initialized. Three grid settings registrations share one settings type and differ
 * only by a name and a private key object. The controller receives those same keys, plus the
 * module key, so it can resolve each matching keyed registration.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Implementations;
using WelvoTec.UI.Modules.CallList.Implementations.CallGrid;
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList;

internal class CallListModule : ApplicationModule
{
    /// <summary>
    /// Each key is a distinct object instance, so it matches only itself in keyed lookups.
    /// </summary>
    private static readonly object mainCallListServiceKey = new();
    private static readonly object mainTypeListServiceKey = new();
    private static readonly object contextualCallListServiceKey = new();

    /// <summary>
    /// The module type is the key for the menu provider and is also given to the controller, so
    /// both refer to the same keyed registration.
    /// </summary>
    private static object ServiceKey => typeof(CallListModule);


    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<ICallListSettings, CallListSettings>();
        services.AddSettings<ICallGridSettings, CallGridSettings>(null, "MainCallList", mainCallListServiceKey);
        services.AddSettings<ICallGridSettings, CallGridSettings>(null, "MainTypeList", mainTypeListServiceKey);
        services.AddSettings<ICallGridSettings, CallGridSettings>(null, "ContextualCallList", contextualCallListServiceKey);

        // services
        services.AddSingleton<ICallListToolController>(s => new CallListToolController(
            s,
            ServiceKey, mainCallListServiceKey, mainTypeListServiceKey, contextualCallListServiceKey));
        services.AddSingleton<CallCallListItemFactory>();
        services.AddSingleton<TypeCallListItemFactory>();
        // Registered only under ServiceKey, so it is resolved through that key.
        services.AddKeyedSingleton<ITreeListItemMenuProvider, CallGridItemMenuProvider>(ServiceKey);

        // view model
        services.AddTransient<ICallListToolBarViewModel, CallListToolBarViewModel>();
    }


    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);
        // The singleton controller is created on this request if nothing asked for it earlier, and
        // setting IsActive then turns it on.
        services.GetRequiredService<ICallListToolController>().IsActive = true;
    }
}
