/*
 * Validates the IIS session form by first including the shared session form rules and then adding
 * two IIS rules. At least one item in the tree must be selected, and the service timeout must lie
 * within the limits the service process form uses.
 */
using FluentValidation;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using Strings = WelvoTec.UI.Strings;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal class IISSessionFormValidator : AbstractValidator<IIISSessionForm>
{
    public IISSessionFormValidator(IValidator<ISessionForm> sessionFormValidator)
    {
        ArgumentNullException.ThrowIfNull(sessionFormValidator, nameof(sessionFormValidator));

        Include(sessionFormValidator);

        // Fails both when no tree has been loaded yet (a null root) and when the recursive
        // selection from the root is empty.
        RuleFor(f => f.ProfilableItemSelector.RootItem)
            .Must(item => item is not null && !item.GetSelectionRecursively().IsEmpty)
            .WithMessage(Strings.NoProfilableIISApplicationsSelectedMessage);
        RuleFor(f => f.ServiceTimeoutSeconds)
            .InclusiveBetween(
                ServiceProcessSessionFormValidator.MinServiceTimeoutSeconds,
                ServiceProcessSessionFormValidator.MaxServiceTimeoutSeconds)
            .WithName(Strings.Timeout);
    }
}
