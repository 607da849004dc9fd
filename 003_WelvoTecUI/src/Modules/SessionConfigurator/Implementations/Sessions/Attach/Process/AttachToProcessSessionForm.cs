using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using ActiproSoftware.Windows.Extensions;
using FluentValidation;
using FluentValidation.Results;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach.Process;

/// <summary>
/// Defines a session form for attach to process profiling session.
/// </summary>
internal class AttachToProcessSessionForm : AttachSessionForm, IAttachToProcessSessionForm
{
    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AttachToProcessSessionForm"/> class.
    /// </summary>
    /// <param name="baseDependencies">
    /// An object providing dependencies of the <see cref="ISessionForm"/>.
    /// </param>
    /// <param name="attachDependencies">
    /// An object providing dependencies of the <see cref="IAttachSessionForm"/>.
    /// </param>
    /// <param name="formSettings">
    /// An object providing settings needed for session form instances.
    /// </param>
    /// <param name="validator">
    /// An object used to validate session forms.
    /// </param>
    /// <param name="processSelector">
    /// An object used to select processes.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="baseDependencies"/> is <see langword="null"/>.
    /// <para>
    /// -or-
    /// </para>
    /// <para>
    /// <paramref name="attachDependencies"/> is <see langword="null"/>.
    /// </para>
    /// <para>
    /// -or-
    /// </para>
    /// <para>
    /// <paramref name="formSettings"/> is <see langword="null"/>.
    /// </para>
    /// <para>
    /// -or-
    /// </para>
    /// <para>
    /// <paramref name="validator"/> is <see langword="null"/>.
    /// </para>
    /// <para>
    /// -or-
    /// </para>
    /// <para>
    /// <paramref name="processSelector"/> is <see langword="null"/>.
    /// </para>
    /// </exception>
    public AttachToProcessSessionForm(
        ISessionFormDependencies baseDependencies,
        IAttachSessionFormDependencies attachDependencies,
        IAttachToProcessSessionFormSettings formSettings,
        IValidator<IAttachToProcessSessionForm> validator,
        IProcessSelectorModel processSelector) :
        base(
            "AttachToProcess",
            baseDependencies,
            attachDependencies,
            formSettings,
            SessionFormFlags.ElevatedPrivilegesRequired)
    {
        // The settings are kept here as the more specific type even though the base class also
        // receives them.
        this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
        this.validator = validator ?? throw new ArgumentNullException(nameof(validator));
        ProcessSelector = processSelector ?? throw new ArgumentNullException(nameof(processSelector));
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// An object providing settings needed for session form instances.
    /// </summary>
    private readonly IAttachToProcessSessionFormSettings formSettings;

    /// <summary>
    /// An object used to validate session forms.
    /// </summary>
    private readonly IValidator<IAttachToProcessSessionForm> validator;

    /// <summary>
    /// A value indicating whether the object has been initialized.
    /// </summary>
    private bool initialized;

    #endregion

    #region Public Properties

    /// <inheritdoc/>
    public IProcessSelectorModel ProcessSelector { get; }

    /// <inheritdoc/>
    public override string Name => Strings.AttachToProcessSessionFormName;

    /// <inheritdoc/>
    public override ResourceKey? LargeIcon => SessionConfiguratorResourceKeys.AttachToProcessSessionLargeIcon;

    #endregion

    #region Protected Methods

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
        // The process selector is owned by this form and is disposed only on explicit disposal,
        // not from a finalizer.
        if (disposing)
        {
            ProcessSelector.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <inheritdoc/>
    protected override void OnActivated()
    {
        base.OnActivated();

        // The first activation refreshes the process list once; later activations keep the
        // existing list and selection.
        if (!initialized)
        {
            initialized = true;

            // The refresh runs without being awaited, so activation returns before the process
            // list is filled.
            Async.Begin(() => ProcessSelector.RefreshAsync());
        }
    }

    #endregion

    #region Public Methods

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sessionOptions"/> is <see langword="null"/>.
    /// </exception>
    public override bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions);
        return sessionOptions is AttachToProcessSessionOptions;
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sessionOptions"/> is <see langword="null"/>.
    /// </exception>
    public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions);
        var attachOptions = (AttachToProcessSessionOptions)sessionOptions;
        base.LoadSessionOptions(sessionOptions);
        // Marking the form initialized here stops a later activation from starting a second
        // refresh that would override the restored selection.
        initialized = true;

        // Select the processes.
        Async.Begin(async () =>
        {
            // The refresh must finish before selecting IDs; otherwise the items for the stored IDs
            // may not exist yet. IDs of processes that have since exited cannot be matched.
            await ProcessSelector.RefreshAsync();
            ProcessSelector.SetSelectedProcessIds(attachOptions.ProcessIds);
        });
    }

    /// <inheritdoc/>
    public override ValidationResult Validate()
    {
        // Validation uses the injected validator chain, which includes the attach and base form
        // rules.
        return validator.Validate(this);
    }

    #endregion

    #region Protected Methods

    /// <inheritdoc/>
    protected override ProfilerSessionOptions CreateSessionOptions()
    {
        // Returning the concrete type here is what makes the casts in LoadSessionOptions and
        // FillSessionOptions succeed.
        return new AttachToProcessSessionOptions();
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="sessionOptions"/> is <see langword="null"/>.
    /// </exception>
    protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions);
        var attachOptions = (AttachToProcessSessionOptions)sessionOptions;
        // Base options are filled first, then process IDs are appended; AddRange keeps any IDs
        // already present in the list.
        base.FillSessionOptions(sessionOptions);

        // Fill the chosen process IDs.
        attachOptions.ProcessIds.AddRange(ProcessSelector.GetSelectedProcessIds());
    }

    #endregion
}
