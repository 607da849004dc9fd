/*
 * Registers the data services as singletons and then connects the global "select all time" command
 * to the time filter's SelectAll command. ConfigureServices must run first, because OnInitialized
 * resolves ITimeFilterCommands from the provider, and GetRequiredService throws if a service is
 * missing.
 */
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Data.Implementations;
using WelvoTec.UI.Modules.Data.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace WelvoTec.UI.Modules.Data;

internal class DataModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Each service is a singleton, so every consumer shares the same data, thread filter and
        // time filter state.
        services.AddSingleton<IDataService, DataService>();
        services.AddSingleton<IStringGeneratorService, StringGeneratorService>();
        services.AddSingleton<IThreadFilterService, ThreadFilterService>();
        services.AddSingleton<ITimeFilterCommands, TimeFilterCommands>();
        services.AddSingleton<ITimeFilterService, TimeFilterService>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        var globalCommands = services.GetRequiredService<IGlobalCommands>();
        var timeFilterCommands = services.GetRequiredService<ITimeFilterCommands>();

        // The time filter's SelectAll joins the global SelectAllTime composite command, so
        // invoking the global command also runs this one.
        globalCommands.SelectAllTime.RegisterCommand(timeFilterCommands.SelectAll);
    }
}
