/*
 * Registers the ribbon's settings, models and ShellRibbon view in the service container. Once the
 * provider exists, it builds one ribbon, restores its saved layout and hands it to the shell's
 * ribbon region. It also saves that ribbon's layout when a ShellClosingMessage arrives.
 * ConfigureServices must run before OnInitialized, because OnInitialized resolves the types that
 * ConfigureServices registers.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Ribbon.Implementations;
using WelvoTec.UI.Modules.Ribbon.Implementations.Home;
using WelvoTec.UI.Modules.Ribbon.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using WelvoTec.UI.Modules.Ribbon.Views;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Modules.Shell.Interfaces;
using WelvoTec.UI.Modules.Shell.Messages;

namespace WelvoTec.UI.Modules.Ribbon;

internal class RibbonModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<IRibbonSettings, RibbonSettings>();
        services.AddTransient<IApplicationButtonModel, ApplicationButtonModel>();
        services.AddTransient<IShellRibbonModel, ShellRibbonModel>();
        // The view is transient, so each resolve builds a new ribbon with its own model; only the
        // instance resolved in OnInitialized is shown and persisted.
        services.AddTransient<ShellRibbon>();
        services.AddTransient<IHomeTabModel, HomeTabModel>();
        services.AddTransient<ITimeGroupModel, TimeGroupModel>();
        services.AddTransient<IFilterGroupModel, FilterGroupModel>();
        services.AddTransient<ILanguageGroupModel, LanguageGroupModel>();
        services.AddTransient<IMiscellaneousGroupModel, MiscellaneousGroupModel>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        var ribbon = services.GetRequiredService<ShellRibbon>();
        ribbon.LoadLayout();

        // The handler captures that same ribbon instance, so the layout saved on close belongs to
        // the ribbon the user actually saw.
        services.GetRequiredService<IMessenger>().Register<ShellClosingMessage>(this, (_, _) =>
        {
            ribbon.SaveLayout();
        });

        services.GetRequiredService<IShellRegions>().Ribbon = ribbon;
    }
}
