/*
 * Registers the call grid services with dependency injection. The menu provider, comparer factory,
 * icon and string services and tree factory are shared singletons, and the toolbar view model is
 * transient. The tree factory wraps a delegate that builds a new CallGridTree for each session
 * database.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid;

internal class CallGridModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSingleton<CallGridItemMenuProvider>();
        services.AddSingleton<ICallGridItemComparerFactory, CallGridItemComparerFactory>();
        services.AddSingleton<ICallIconService, CallIconService>();
        services.AddSingleton<ICallStringService, CallStringService>();
        // ActivatorUtilities resolves the other constructor parameters from the container and
        // passes the database explicitly.
        services.AddSingleton<CallGridTreeFactory>(provider => new CallGridTreeFactory(
            (ISessionDatabase database) =>
            {
                return ActivatorUtilities.CreateInstance<CallGridTree>(provider, database);
            }));

        services.AddTransient<ICallGridToolBarViewModel, CallGridToolBarViewModel>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
    }
}
