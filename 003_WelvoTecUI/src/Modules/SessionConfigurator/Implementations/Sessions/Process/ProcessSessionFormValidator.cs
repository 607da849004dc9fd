/*
 * FluentValidation validator for process session forms that defines no rules of its own and runs
 * only the included general session form rules.
 */
using FluentValidation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process;

internal class ProcessSessionFormValidator : AbstractValidator<IProcessSessionForm> {

	public ProcessSessionFormValidator(IValidator<ISessionForm> sessionFormValidator) {
		ArgumentNullException.ThrowIfNull(sessionFormValidator);

		this.Include(sessionFormValidator);
	}

}
