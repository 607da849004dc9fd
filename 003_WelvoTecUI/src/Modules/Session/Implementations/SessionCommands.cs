/*
 * Builds the seven session commands once, from factory methods on the services that the session
 * state exposes, and hands each factory the same state object.
 */
using System.Windows.Input;

using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

namespace WelvoTec.UI.Modules.Session.Implementations;

internal class SessionCommands : ISessionCommands {
	public SessionCommands(ISessionState state) {
		ArgumentNullException.ThrowIfNull(state);

		New = state.NewService.CreateNewCommand(state);
		Open = state.OpenService.CreateOpenCommand(state);
		Close = state.CloseService.CreateCloseCommand(state);
		// Save and SaveAs come from one factory and differ only by the flag: false here, true on
		// the next line.
		Save = state.SaveService.CreateSaveCommand(state, false);
		SaveAs = state.SaveService.CreateSaveCommand(state, true);
		Start = state.StartService.CreateStartCommand(state);
		Stop = state.StopService.CreateStopCommand(state);
	}

	public ICommand New { get; }

	public ICommand Open { get; }

	public ICommand Close { get; }

	public ICommand Save { get; }

	public ICommand SaveAs { get; }

	public ICommand Start { get; }

	public ICommand Stop { get; }
}
