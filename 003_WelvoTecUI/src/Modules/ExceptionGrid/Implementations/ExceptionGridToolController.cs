/*
 * Base for controllers of exception grid tools that adds a factory for the grid view model,
 * resolving its settings by service key.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal abstract class ExceptionGridToolController : TreeListToolController
    {
        protected ExceptionGridToolController(IServiceProvider services, object serviceKey)
            : base(services, serviceKey)
        {
        }

        protected virtual IExceptionGridViewModel CreateGridViewModel(object serviceKey = null)
        {
            // Uses the given key, or the controller's own ServiceKey when none is passed, and
            // throws if no settings are registered under that key.
            IExceptionGridSettings settings = Services.GetRequiredKeyedService<IExceptionGridSettings>(serviceKey ?? ServiceKey);
            // The settings are passed explicitly, while the remaining constructor arguments of
            // ExceptionGridViewModel come from the service provider.
            return ActivatorUtilities.CreateInstance<ExceptionGridViewModel>(Services, settings);
        }
    }
}
