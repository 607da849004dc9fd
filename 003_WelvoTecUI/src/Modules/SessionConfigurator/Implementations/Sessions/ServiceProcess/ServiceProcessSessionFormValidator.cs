/*
 * Validates a service-process session form by running the shared session form rules and then
 * checking the service timeout.
 */
using System;
using FluentValidation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess;

internal class ServiceProcessSessionFormValidator : AbstractValidator<IServiceProcessSessionForm>
{
	public static int MinServiceTimeoutSeconds => 1;

	public static int MaxServiceTimeoutSeconds => 86400;

	public ServiceProcessSessionFormValidator(IValidator<ISessionForm> sessionFormValidator)
	{
		ArgumentNullException.ThrowIfNull(sessionFormValidator);
		Include(sessionFormValidator);
		// Accepts 1 to 86400 seconds inclusive, which is at most one day; FluentValidation skips a
		// null timeout, so an empty field passes.
		RuleFor((IServiceProcessSessionForm f) => f.ServiceTimeoutSeconds).InclusiveBetween(MinServiceTimeoutSeconds, MaxServiceTimeoutSeconds).WithName(Strings.Timeout);
	}
}
