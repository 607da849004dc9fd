/*
 * Wires the session feature into the application. It registers the session settings and services
 * as singletons, and once the container is built it attaches the session commands to the global
 * command slots.
 */
using Microsoft.Extensions.DependencyInjection;

namespace WelvoTec.UI.Modules.Session;

using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Session.Implementations;
using WelvoTec.UI.Modules.Session.Implementations.Internal;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

internal class SessionModule : ApplicationModule {
	public override void ConfigureServices(IServiceCollection services) {
		ArgumentNullException.ThrowIfNull(services);

		services.AddSettings<ISessionSettings, SessionSettings>();
		services.AddSingleton<ISessionService, SessionService>();

		// SessionCommands builds its commands from services reached through ISessionState, so the
		// state and the services registered below must stay registered. As a singleton, it keeps
		// one set of commands for the whole application.
		services.AddSingleton<ISessionCommands, SessionCommands>();
		services.AddSingleton<ISessionDurationService, SessionDurationService>();

		services.AddSingleton<ISessionState, SessionState>();
		services.AddSingleton<ISessionNewService, SessionNewService>();
		services.AddSingleton<ISessionOpenService, SessionOpenService>();
		services.AddSingleton<ISessionCloseService, SessionCloseService>();
		services.AddSingleton<ISessionSaveService, SessionSaveService>();
		services.AddSingleton<ISessionStartService, SessionStartService>();
		services.AddSingleton<ISessionStopService, SessionStopService>();
		services.AddSingleton<ISessionHelperService, SessionHelperService>();
	}

	public override void OnInitialized(IServiceProvider services) {
		ArgumentNullException.ThrowIfNull(services);

		RegisterCommands(services);
	}

	/// <summary>
	/// Resolving ISessionCommands here constructs the commands unless something resolved them
	/// earlier. Each global slot then receives its matching command, with Save and SaveAs filling
	/// separate slots.
	/// </summary>
	private void RegisterCommands(IServiceProvider services) {
		IGlobalCommands globalCommands = services.GetRequiredService<IGlobalCommands>();
		ISessionCommands sessionCommands = services.GetRequiredService<ISessionCommands>();

		globalCommands.NewSession.RegisterCommand(sessionCommands.New);
		globalCommands.OpenSession.RegisterCommand(sessionCommands.Open);
		globalCommands.CloseSession.RegisterCommand(sessionCommands.Close);
		globalCommands.SaveSession.RegisterCommand(sessionCommands.Save);
		globalCommands.SaveSessionAs.RegisterCommand(sessionCommands.SaveAs);
		globalCommands.StartSession.RegisterCommand(sessionCommands.Start);
		globalCommands.StopSession.RegisterCommand(sessionCommands.Stop);
	}
}
