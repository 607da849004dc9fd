/*
 * Shows the shell window, then on its first render checks activation and either starts a session
 * or shuts the application down. OpenShellAsync hooks ContentRendered before the window is shown,
 * registers an exit command that closes the window, sends ShellOpenedMessage and finally awaits
 * RunWhenIdleAsync. The render handler detaches itself, so activation and session setup run once.
 * NewOrOpenSessionAsync opens the database file given on the command line or creates a new
 * session.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Infrastructure;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Shell.Interfaces;
using WelvoTec.UI.Modules.Shell.Messages;
using WelvoTec.UI.Modules.Shell.Views;

namespace WelvoTec.UI.Modules.Shell.Implementations;

class ShellController : IShellController
{
	private readonly IApplication application;
	private readonly ShellWindow shellWindow;
	private readonly IGlobalCommands globalCommands;
	private readonly IActivationService activationService;
	private readonly ISessionService sessionService;
	private readonly IWindowService windowService;
	private readonly ICommandLineArgs commandLineArgs;
	private readonly IMessenger messenger;

	public ShellController(IApplication application, ShellWindow shellWindow, IGlobalCommands globalCommands, IActivationService activationService, ISessionService sessionService, IWindowService windowService, ICommandLineArgs commandLineArgs, IMessenger messenger)
	{
		this.application = application ?? throw new ArgumentNullException(nameof(application));
		this.shellWindow = shellWindow ?? throw new ArgumentNullException(nameof(shellWindow));
		this.globalCommands = globalCommands ?? throw new ArgumentNullException(nameof(globalCommands));
		this.activationService = activationService ?? throw new ArgumentNullException(nameof(activationService));
		this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
		this.windowService = windowService ?? throw new ArgumentNullException(nameof(windowService));
		this.commandLineArgs = commandLineArgs ?? throw new ArgumentNullException(nameof(commandLineArgs));
		this.messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
	}

	public async Task OpenShellAsync(CancellationToken cancellationToken = default)
	{
		// Hooked before showing so that a ContentRendered raised while the window appears is not
		// missed.
		shellWindow.ContentRendered += ShellWindow_ContentRendered;

		try
		{
			await windowService.ShowMainWindowAsync(shellWindow, cancellationToken);
		}
		catch
		{
			// On failure the handler is removed again, so a window that never opened keeps no
			// subscription, and the original exception propagates.
			shellWindow.ContentRendered -= ShellWindow_ContentRendered;
			throw;
		}

		// Registered only after the window has been shown; a failed show leaves ExitApplication
		// without this command.
		globalCommands.ExitApplication.RegisterCommand(new RelayCommand(shellWindow.Close));

		messenger.Send(new ShellOpenedMessage());

		await application.RunWhenIdleAsync(cancellationToken);
	}

	private async void ShellWindow_ContentRendered(object? sender, EventArgs e)
	{
		if (sender is Window window)
		{
			// Detaching here keeps later renders from running activation again.
			window.ContentRendered -= ShellWindow_ContentRendered;
		}

		if (await activationService.EnsureActivationAsync())
		{
			await NewOrOpenSessionAsync();
		}
		else
		{
			application.Shutdown();
		}
	}

	private async Task NewOrOpenSessionAsync()
	{
		// NewAsync runs when no database file was passed, and also when OpenAsync returns anything
		// other than its default value.
		var newSession = commandLineArgs.DatabaseFile == null;
		if (!newSession)
		{
			newSession = await sessionService.OpenAsync(commandLineArgs.DatabaseFile.FullName) != default;
		}

		if (newSession)
		{
			await sessionService.NewAsync();
		}
	}
}
