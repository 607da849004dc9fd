/*
 * Wires up the exception-context list. It registers its settings, controller, item menu provider
 * and toolbar view model, then switches the controller on once the container is built. The
 * module's own Type serves as a shared service key, so these registrations stay apart from other
 * exception grid registrations of the same interfaces.
 */
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.ExceptionContext.Implementations;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace WelvoTec.UI.Modules.ExceptionContext;

internal class ExceptionContextModule : ApplicationModule
{
    /// <summary>
    /// The same key object is passed to the settings, the controller and the keyed menu provider,
    /// so the controller can find the matching ones.
    /// </summary>
    private static object ServiceKey => typeof(ExceptionContextModule);

    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<IExceptionGridSettings, ExceptionGridSettings>(null, "ExceptionContextList", ServiceKey);
        // A factory is used here because the constructor needs the service key as well as the
        // provider.
        services.AddSingleton<IExceptionContextToolController>(s => new ExceptionContextToolController(s, ServiceKey));
        services.AddKeyedSingleton<ITreeListItemMenuProvider, ExceptionContextItemMenuProvider>(ServiceKey);
        // Transient registration gives each resolve a new toolbar view model, which the tool view
        // model later disposes.
        services.AddTransient<IExceptionContextToolBarViewModel, ExceptionContextToolBarViewModel>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);
        // This runs after ConfigureServices, so every service the controller needs can be resolved
        // when it activates.
        services.GetRequiredService<IExceptionContextToolController>().IsActive = true;
    }
}
