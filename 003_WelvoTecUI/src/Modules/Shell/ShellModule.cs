/*
 * Registers the shell's settings, services, view model, controller and windows as singletons, then
 * turns on the theme service and opens the shell. ConfigureServices must run before OnInitialized,
 * because OnInitialized resolves what ConfigureServices registers.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Shell.Implementations;
using WelvoTec.UI.Modules.Shell.Interfaces;
using WelvoTec.UI.Modules.Shell.Views;
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Shell;

internal class ShellModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<IShellViewSettings, ShellViewSettings>();
        services.AddSettings<IShellWindowSettings, ShellWindowSettings>();

        services.AddSingleton<ICommercialUseService, CommercialUseService>();
        services.AddSingleton<IShellRegions, ShellRegions>();
        services.AddSingleton<IShellService, ShellService>();
        services.AddSingleton<IShellViewModel, ShellViewModel>();
        services.AddSingleton<IShellController, ShellController>();
        services.AddSingleton<ShellView>();
        services.AddSingleton<ShellWindow>();
    }

    public override async void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        // Activating the theme service first applies the saved theme and sets up its message
        // registrations before any shell window exists.
        services.GetRequiredService<IThemeService>().IsActive = true;

        var controller = services.GetRequiredService<IShellController>();

        // Because the method is async void, the caller gets control back at this await and does
        // not wait for the shell to open.
        await controller.OpenShellAsync();
    }
}
