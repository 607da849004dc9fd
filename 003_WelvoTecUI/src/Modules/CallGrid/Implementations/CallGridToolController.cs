/*
 * Base controller for call-grid tools that builds grid view models from keyed settings.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

abstract class CallGridToolController(IServiceProvider services, object? serviceKey)
    : TreeListToolController(services, serviceKey)
{
    protected virtual ICallGridViewModel CreateGridViewModel(object? serviceKey = default)
    {
        // A null key falls back to the controller's own key. The settings are required, so a
        // missing keyed registration throws.
        ICallGridSettings settings = Services.GetRequiredKeyedService<ICallGridSettings>(serviceKey ?? ServiceKey);
        // The settings go in explicitly; the other constructor arguments are resolved from
        // Services.
        return ActivatorUtilities.CreateInstance<CallGridViewModel>(Services, settings);
    }
}
