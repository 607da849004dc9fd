/*
 * Registers the tree list's services with dependency injection: one shared menu provider for the
 * container, and a new toolbar view model each time one is resolved. Initialization does nothing.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList;

internal class TreeListModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSingleton<TreeListItemMenuProvider>();
        services.AddTransient<ITreeListToolBarViewModel, TreeListToolBarViewModel>();
    }
    public override void OnInitialized(IServiceProvider services)
    {
    }
}
