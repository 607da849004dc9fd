/*
 * Registers the exception list feature with the dependency injection container and switches its
 * controller on once the provider exists. Two grid settings entries are registered under private
 * object keys, and the same keys are handed to the controller so that its main and contextual
 * lists each read their own settings. The module type serves as the controller's key and also keys
 * the item menu provider, so the controller can resolve it.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.ExceptionList.Implementations;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList
{
    internal class ExceptionListModule : ApplicationModule
    {
        static object ServiceKey => typeof(ExceptionListModule);
        /// <summary>
        /// Bare object instances work as keys because only reference identity counts, and no other
        /// code can build an equal key.
        /// </summary>
        static readonly object mainExceptionListServiceKey = new();
        static readonly object contextualExceptionListServiceKey = new();

        public override void ConfigureServices(IServiceCollection services)
        {
            ArgumentNullException.ThrowIfNull(services);

            services.AddSettings<IExceptionListSettings, ExceptionListSettings>();
            services.AddSettings<IExceptionGridSettings, ExceptionGridSettings>(null, "MainExceptionList", mainExceptionListServiceKey);
            services.AddSettings<IExceptionGridSettings, ExceptionGridSettings>(null, "ContextualExceptionList", contextualExceptionListServiceKey);
            // A factory lambda is needed because the three keys are plain objects the container
            // cannot supply by type.
            services.AddSingleton<IExceptionListToolController>(s => new ExceptionListToolController(
                s,
                ServiceKey,
                mainExceptionListServiceKey,
                contextualExceptionListServiceKey));
            services.AddKeyedSingleton<ITreeListItemMenuProvider, ExceptionGridItemMenuProvider>(ServiceKey);
            services.AddTransient<IExceptionListToolBarViewModel, ExceptionListToolBarViewModel>();
        }
        public override void OnInitialized(IServiceProvider services)
        {
            ArgumentNullException.ThrowIfNull(services);

            // Runs after the provider is built, because the controller resolves its services from
            // it.
            services.GetRequiredService<IExceptionListToolController>().IsActive = true;
        }
    }
}
