/*
 * Registers the exception grid's services with the dependency-injection container. OnInitialized
 * does nothing once the container is built.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid;

class ExceptionGridModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSingleton<ExceptionGridItemMenuProvider>();
        services.AddSingleton<IExceptionGridItemComparerFactory, ExceptionGridItemComparerFactory>();
        services.AddSingleton<IExceptionStringService, ExceptionStringService>();

        // The factory is a delegate that builds a new ExceptionGridTree for each database through
        // ActivatorUtilities. The caller supplies the database, and the container supplies the
        // tree's other constructor arguments.
        services.AddSingleton(provider => new ExceptionGridTreeFactory(database =>
            ActivatorUtilities.CreateInstance<ExceptionGridTree>(provider, database)));
        
        // Transient, so each resolve yields a fresh toolbar view model.
        services.AddTransient<IExceptionGridToolBarViewModel, ExceptionGridToolBarViewModel>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
    }
}
