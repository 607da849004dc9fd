using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using FluentValidation.Results;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach;

/// <summary>
/// Represents the base class of classes defining a session form for attach profiling session.
/// </summary>
internal abstract class AttachSessionForm : SessionForm, IAttachSessionForm
{
    #region Protected Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachSessionForm"/> class.
    /// </summary>
    protected AttachSessionForm(string key, ISessionFormDependencies baseDependencies, IAttachSessionFormDependencies attachDependencies, IAttachSessionFormSettings formSettings, SessionFormFlags flags = SessionFormFlags.None)
        : base(key, baseDependencies, formSettings, flags)
    {
        ArgumentNullException.ThrowIfNull(attachDependencies);

        // AttachSession accepts sampling only and refuses these flags, so the form offers
        // sampling alone and disables the flags.
        foreach (var option in ProfilingMode.Items.Where(o => o.Value != WelvoTec.Foundation.Session.ProfilingMode.Sampling).ToArray())
        {
            ProfilingMode.Items.Remove(option);
        }
        ProfilingMode.Select(WelvoTec.Foundation.Session.ProfilingMode.Sampling);
        ProfilingFlags.DisableItems(
            WelvoTec.Foundation.Session.ProfilingFlags.DisableInlining,
            WelvoTec.Foundation.Session.ProfilingFlags.DisableOptimizations,
            WelvoTec.Foundation.Session.ProfilingFlags.ProfileChildProcesses,
            WelvoTec.Foundation.Session.ProfilingFlags.UseLegacyJit);
    }

    #endregion

    #region Public Methods

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sessionOptions"/> is <see langword="null"/>.
    /// </exception>
    public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        // The cast throws InvalidCastException for options of another type; callers are expected
        // to check CanLoadSessionOptions first.
        ArgumentNullException.ThrowIfNull(sessionOptions);
        var attachOptions = (AttachSessionOptions)sessionOptions;
        base.LoadSessionOptions(sessionOptions);
    }

    #endregion

    #region Protected Methods

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sessionOptions"/> is <see langword="null"/>.
    /// </exception>
    protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        // This cast also requires AttachSessionOptions, which is the type CreateSessionOptions in
        // the subclasses produces.
        ArgumentNullException.ThrowIfNull(sessionOptions);
        var attachOptions = (AttachSessionOptions)sessionOptions;
        base.FillSessionOptions(sessionOptions);
    }

    #endregion
}
