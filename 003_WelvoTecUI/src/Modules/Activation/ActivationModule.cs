/*
 * Wires the activation feature into the application's dependency container and the global
 * commands. ConfigureServices registers dialog settings, fingerprinting, storage, the activation
 * flows and the manager/service as singletons. The view model and view are registered as
 * transients, so each dialog gets fresh instances. OnInitialized must run after the container is
 * built, because it resolves IActivationService to back the global ActivateLicense command.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Activation.Implementations;
using WelvoTec.UI.Modules.Activation.Implementations.Flows;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using WelvoTec.UI.Modules.Activation.Views;
using WelvoTec.UI.Modules.Session.Interfaces;
using System;

namespace WelvoTec.UI.Modules.Activation;

internal class ActivationModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<IActivationDialogSettings, ActivationDialogSettings>();

        services.AddSingleton<IActivationFingerprintProvider, ActivationFingerprintProvider>();
        services.AddSingleton<IActivationManager, ActivationManager>();
        services.AddSingleton<IActivationService, ActivationService>();
        services.AddSingleton<IActivationStore, ActivationStore>();

        services.AddSingleton<IActivationValidationFlow, ActivationValidationFlow>();
        services.AddSingleton<IOnlineActivationFlow, OnlineActivationFlow>();
        services.AddSingleton<IOnlineDeactivationFlow, OnlineDeactivationFlow>();
        services.AddSingleton<IActivationLoader, ActivationLoader>();
        services.AddSingleton<IActivationRefreshFlow, ActivationRefreshFlow>();
        services.AddSingleton<IOfflineActivationFlow, OfflineActivationFlow>();
        services.AddSingleton<IActivationImportFlow, ActivationImportFlow>();
        services.AddTransient<IActivationViewModel, ActivationViewModel>();
        services.AddTransient<ActivationView>();
        // Adds a factory for ActivationView, so callers can build a new dialog on demand instead
        // of holding one instance.
        services.AddFunc<ActivationView>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        var globalCommands = services.GetRequiredService<IGlobalCommands>();
        var activationService = services.GetRequiredService<IActivationService>();

        // The command runs ShowActivationAsync, and its can-execute result is read from
        // activationService.IsActivated.
        var activateLicenseCommand = CommandHelper.CreateCommand(
            () => activationService.ShowActivationAsync(),
            () => activationService.IsActivated)
            .ObservesProperty(activationService, s => s.IsActivated);

        globalCommands.ActivateLicense.RegisterCommand(activateLicenseCommand);
    }
}
