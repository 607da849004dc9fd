using FluentValidation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach;

/// <summary>
/// Validates forms implementing <see cref="AttachSessionForm"/>.
/// </summary>
internal class AttachSessionFormValidator : AbstractValidator<IAttachSessionForm>
{
    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachSessionFormValidator"/> class.
    /// </summary>
    /// <param name="sessionFormValidator">
    /// The validator for <see cref="ISessionForm"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sessionFormValidator"/> is <see langword="null"/>.
    /// </exception>
    public AttachSessionFormValidator(IValidator<ISessionForm> sessionFormValidator)
    {
        // The null check runs before Include, so a missing base validator fails at construction
        // rather than during validation.
        ArgumentNullException.ThrowIfNull(sessionFormValidator);

        // Include rules of the base class validator.
        Include(sessionFormValidator);
    }

    #endregion
}
