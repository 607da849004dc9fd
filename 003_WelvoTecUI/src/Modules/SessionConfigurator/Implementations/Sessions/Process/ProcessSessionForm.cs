/*
 * Abstract session form that adds an editable environment variable list on top of the base session
 * form. Loading copies the variables out of the session options into the bindable list, filling
 * writes them back, and the edit command replaces the list only when the editor returns a result.
 * Both paths cast the options to process session options, so derived forms must work with options
 * of that type.
 */
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;
using System.Windows.Input;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process;

internal abstract class ProcessSessionForm : SessionForm, IProcessSessionForm {

	private readonly IEnvironmentVariableService environmentVariableService;

	public IBindableList<IEnvironmentVariable> EnvironmentVariables { get; } = new BindableCollection<IEnvironmentVariable>();

	public ICommand EditEnvironmentVariablesCommand { get; }

	protected ProcessSessionForm(string key, ISessionFormDependencies baseDependencies, IProcessSessionFormDependencies processDependencies, IProcessSessionFormSettings formSettings, SessionFormFlags flags = SessionFormFlags.None)
		: base(key, baseDependencies, formSettings, flags) {
		ArgumentNullException.ThrowIfNull(processDependencies);

		// Construction fails here, rather than on the first edit, when the dependency bundle has
		// no service.
		this.environmentVariableService = processDependencies.EnvironmentVariableService ?? throw new ArgumentNullException(nameof(processDependencies.EnvironmentVariableService));

		this.EditEnvironmentVariablesCommand = CommandHelper.CreateCommand(this.EditEnvironmentVariablesAsync);
	}

	private async Task EditEnvironmentVariablesAsync() {
		var environmentVariables = await this.environmentVariableService.EditEnvironmentVariablesAsync(this.EnvironmentVariables);
		// A null result means the edit was dismissed, so the current list stays as it was.
		if (environmentVariables is not null)
			this.EnvironmentVariables.Reset(environmentVariables);
	}

	public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions) {
		ArgumentNullException.ThrowIfNull(sessionOptions);
		var options = (ProcessSessionOptions)sessionOptions;

		base.LoadSessionOptions(sessionOptions);

		// Reset replaces the whole list, so variables from an earlier load do not linger.
		this.EnvironmentVariables.Reset(options.EnvironmentVariables.Select(v => new EnvironmentVariable(v.Key, v.Value)));
	}

	protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions) {
		ArgumentNullException.ThrowIfNull(sessionOptions);
		var options = (ProcessSessionOptions)sessionOptions;

		base.FillSessionOptions(sessionOptions);

		// Values are assigned by name, so if two entries share a name the later one wins; this
		// loop removes no existing key.
		foreach (var v in this.EnvironmentVariables)
			options.EnvironmentVariables[v.Name] = v.Value;
	}

}
