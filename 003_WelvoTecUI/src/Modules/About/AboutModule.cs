/*
 * Wires the about dialog into the application. ConfigureServices registers its settings, one
 * shared about service, and a transient view model and view. OnInitialized runs against the built
 * provider and binds a command that opens the dialog to the global ShowAbout command.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.About.Implementations;
using WelvoTec.UI.Modules.About.Interfaces;
using WelvoTec.UI.Modules.About.Views;
using WelvoTec.UI.Modules.Activation.Interfaces;

namespace WelvoTec.UI.Modules.About;

/// <summary>
/// Represents a module for accessing about dialog functionalities.
/// </summary>
/// <seealso cref="ApplicationModule" />
internal class AboutModule : ApplicationModule
{
	/// <inheritdoc />
	public override void ConfigureServices(IServiceCollection services)
	{
		ArgumentNullException.ThrowIfNull(services);
		services.AddSettings<IAboutDialogSettings, AboutDialogSettings>();
		// Singleton, so every resolver shares one AboutService instance.
		services.AddSingleton<IAboutService, AboutService>();
		services.AddTransient<IAboutViewModel, AboutViewModel>();
		services.AddTransient<AboutView>();
		services.AddFunc<AboutView>();
	}

	/// <inheritdoc />
	public override void OnInitialized(IServiceProvider services)
	{
		ArgumentNullException.ThrowIfNull(services);

		IGlobalCommands globalCommands = services.GetRequiredService<IGlobalCommands>();
		IAboutService aboutService = services.GetRequiredService<IAboutService>();
		IActivationService activationService = services.GetRequiredService<IActivationService>();

		// The command can run only while activationService.IsActivated is true, and
		// ObservesProperty ties re-checking of that condition to IsActivated.
		var showAboutCommand = CommandHelper.CreateCommand(
			() => aboutService.ShowAboutAsync(),
			() => activationService.IsActivated
		).ObservesProperty(activationService, s => s.IsActivated);

		globalCommands.ShowAbout.RegisterCommand(showAboutCommand);
	}
}
