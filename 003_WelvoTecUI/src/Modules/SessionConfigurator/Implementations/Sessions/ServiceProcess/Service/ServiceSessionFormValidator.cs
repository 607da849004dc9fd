/*
 * Validator that runs all service-process form rules and then requires a selected service.
 */
using FluentValidation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess.Service;

internal class ServiceSessionFormValidator : AbstractValidator<IServiceSessionForm> {

	public ServiceSessionFormValidator(IValidator<IServiceProcessSessionForm> serviceProcessSessionFormValidator) {
		ArgumentNullException.ThrowIfNull(serviceProcessSessionFormValidator);

		this.Include(serviceProcessSessionFormValidator);

		// NotEmpty fails when nothing is selected, because SelectedItem is then null; the error
		// uses the localized service label.
		this.RuleFor(f => f.ServiceSelector.SelectedItem).NotEmpty().WithName(Strings.Service);
	}

}
