/*
 * Registers the theme settings and the theme service as a singleton, and sets a bar control image
 * default once for the type.
 */
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Theme.Implementations;
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Theme;

internal class ThemeModule : ApplicationModule
{
    /// <summary>
    /// A static constructor runs once, before the module is first used.
    /// </summary>
    static ThemeModule()
    {
        global::ActiproSoftware.Windows.Controls.Bars.BarControlService.DefaultImageStretchDirection = StretchDirection.Both;
    }

    public override void ConfigureServices(
        IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<IThemeSettings, ThemeSettings>();
        services.AddSingleton<IThemeService, ThemeService>();
    }

    /// <summary>
    /// Left empty; ShellModule activates the theme service.
    /// </summary>
    public override void OnInitialized(IServiceProvider services)
    {
    }
}
