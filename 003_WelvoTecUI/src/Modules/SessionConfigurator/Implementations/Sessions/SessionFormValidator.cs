/*
 * Validates any session form. The profiling mode, method filter and profiling level each need a
 * selection, reported under their localized names. When the method filter is Custom, the filter
 * list must also be non-empty.
 */
using FluentValidation;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

internal class SessionFormValidator : AbstractValidator<ISessionForm>
{
	#region Constructor
	
	public SessionFormValidator()
	{
		RuleFor(f => f.ProfilingMode.SelectedItem).NotEmpty().WithName(Strings.ProfilingMode);
		RuleFor(f => f.MethodFilter.SelectedItem).NotEmpty().WithName(Strings.ProfiledMethods);
		RuleFor(f => f.ProfilingLevel.SelectedItem).NotEmpty().WithName(Strings.ProfilingLevel);
		// At least one filter is required only when the method filter is Custom.
		RuleFor(f => f.ProfilingFilters).NotEmpty().When(f =>
		{
			// A null selection skips this rule, since the method-filter rule above already reports
			// it.
			var value = f.MethodFilter.SelectedItem;
			return value is not null && value.Value == MethodFilter.Custom;
		}).WithMessage(string.Format(Strings.MustSpecifyProfilingFiltersMessage, Strings.ProfiledMethods));
	}

	#endregion
}
