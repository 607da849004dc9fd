/*
 * Registers the environment variable dialog with dependency injection: its settings, the editing
 * service, and the view and view model.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;
using WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;

internal static class EnvironmentVariableSetup
{
    public static void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);
        services.AddSettings<IEnvironmentVariablesDialogSettings, EnvironmentVariablesDialogSettings>();
        // The service is a singleton but takes a Func factory, so AddFunc lets each edit resolve a
        // new transient view and view model instead of reusing one.
        services.AddSingleton<IEnvironmentVariableService, EnvironmentVariableService>();
        services.AddTransient<IEnvironmentVariablesViewModel, EnvironmentVariablesViewModel>();
        services.AddTransient<EnvironmentVariablesView>();
        services.AddFunc<EnvironmentVariablesView>();
    }
}
