/*
 * Validates an IIS Express session form with FluentValidation. The installed flag must be true,
 * and only while it is does the validator apply the injected process-form rules and check the
 * application assembly path, the applicationhost config path, and the selected site and server
 * version.
 */
using FluentValidation;
using WelvoTec.UI.Core.Validation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal class IISExpressSessionFormValidator : AbstractValidator<IIISExpressSessionForm>
{
    public IISExpressSessionFormValidator(IValidator<IProcessSessionForm> processSessionFormValidator)
    {
        ArgumentNullException.ThrowIfNull(processSessionFormValidator);

        RuleFor(f => f.IsIISExpressInstalled).Equal(true).WithMessage(Strings.IISExpressNotFoundMessage);

        // Gating on the installed flag means a form without IIS Express reports only the not-found
        // message, not every dependent field error.
        When(f => f.IsIISExpressInstalled, () =>
        {
            Include(processSessionFormValidator);

            RuleFor(f => f.ApplicationAssemblyPath)
                .FullPath()
                .AllowedFileExtensions("exe", "dll")
                .FileExists()
                .WithName(Strings.ApplicationExeOrDll);

            RuleFor(f => f.ApplicationHostConfigPath)
                .FullPath()
                .FileExists()
                .WithName(Strings.ApplicationHostConfig);

            RuleFor(f => f.SiteSelector.SelectedItem)
                .NotEmpty()
                .WithName(Strings.Site);

            RuleFor(f => f.ServerVersionSelector.SelectedItem)
                .NotEmpty()
                .WithName(Strings.ServerVersion);
        });
    }
}
