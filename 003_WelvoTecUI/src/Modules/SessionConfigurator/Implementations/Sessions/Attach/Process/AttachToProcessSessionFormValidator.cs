using FluentValidation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach.Process;

/// <summary>
/// Validates forms implementing <see cref="AttachToProcessSessionForm"/>.
/// </summary>
internal class AttachToProcessSessionFormValidator : AbstractValidator<IAttachToProcessSessionForm>
{
    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachToProcessSessionFormValidator"/> class.
    /// </summary>
    /// <param name="attachSessionFormValidator">
    /// The validator for <see cref="IAttachSessionForm"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="attachSessionFormValidator"/> is <see langword="null"/>.
    /// </exception>
    public AttachToProcessSessionFormValidator(IValidator<IAttachSessionForm> attachSessionFormValidator)
    {
        ArgumentNullException.ThrowIfNull(attachSessionFormValidator);

        // Include rules of the base class validator.
        Include(attachSessionFormValidator);

        // At least one process must be selected.
        RuleFor(f => f.ProcessSelector).Must(s => s.GetSelectedProcessIds().Length > 0).WithMessage(Strings.NoAttachableProcessesSelectedMessage);
    }

    #endregion
}
