/*
 * Runs the new-session dialog over the injected session forms and moves the IsActive flag to
 * whichever form is active. The active form comes from LoadSessionOptions when it finds a form
 * that can load the given options. Failing that, activation restores it from the saved key, or
 * else picks the first form. Start validates the active form, asks it to confirm, turns it into
 * session options wrapped in Result, saves settings and closes with true. Cancel closes with
 * false. Closing also needs the active form's consent, and disposing the view model disposes every
 * form.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using FluentValidation.Results;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// Session configurator.
/// </summary>
internal partial class SessionConfiguratorViewModel : DialogViewModel, ISessionConfiguratorViewModel
{
    private readonly ISessionConfiguratorSettings sessionConfiguratorSettings;
    private readonly IMessageBoxService messageBoxService;
    private ISessionConfiguratorResult? result;

    /// <summary>
    /// Initializes a new instance of the <see cref="SessionConfiguratorViewModel"/> class.
    /// </summary>
    /// <param name="windowSettings">The window settings.</param>
    /// <param name="sessionConfiguratorSettings">The session configurator settings.</param>
    /// <param name="messageBoxService">The message box service.</param>
    /// <param name="sessionForms">The supported session forms.</param>
    public SessionConfiguratorViewModel(
        ISessionConfiguratorDialogSettings windowSettings,
        ISessionConfiguratorSettings sessionConfiguratorSettings,
        IMessageBoxService messageBoxService,
        IEnumerable<ISessionForm> sessionForms)
        : base(windowSettings)
    {
        ArgumentNullException.ThrowIfNull(sessionForms);
        this.sessionConfiguratorSettings = sessionConfiguratorSettings ?? throw new ArgumentNullException(nameof(sessionConfiguratorSettings));
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));

        // The list is taken once, and its order matters because the form lookups below pick the
        // first match.
        SessionForms = sessionForms.ToReadOnlyCollection();

        Title = Strings.NewProfilingSession;
    }

    /// <inheritdoc/>
    public IReadOnlyList<ISessionForm> SessionForms { get; }

    /// <inheritdoc/>
    [ObservableProperty]
    private ISessionForm? activeSessionForm;

    /// <summary>
    /// These hooks belong to the generated ActiveSessionForm property: the changing hook clears the
    /// outgoing form's flag before the switch, and the changed hook sets the incoming one.
    /// </summary>
    partial void OnActiveSessionFormChanging(ISessionForm? oldValue, ISessionForm? newValue)
    {
        if (oldValue is not null)
        {
            oldValue.IsActive = false;
        }
    }

    partial void OnActiveSessionFormChanged(ISessionForm? value)
    {
        if (value is not null)
        {
            value.IsActive = true;
        }
    }

    /// <inheritdoc/>
    public ISessionConfiguratorResult? Result
    {
        get => result;
        private set => SetProperty(ref result, value);
    }

    /// <inheritdoc/>
    protected override void OnActivated()
    {
        base.OnActivated();

        // Try restore active session form if nothing is set already.
        if (ActiveSessionForm is null)
        {
            // SaveSettings stores this key only after a successful start; a key that matches no
            // form yields null, and the next check falls back.
            var activeSessionFormKey = sessionConfiguratorSettings.ActiveSessionFormKey;
            if (activeSessionFormKey is not null)
            {
                ActiveSessionForm = SessionForms.FirstOrDefault(form => form.Key == activeSessionFormKey);
            }

            // Otherwise, activate first session form.
            if (ActiveSessionForm is null)
            {
                // With no session forms this stays null, and StartAsync would then throw.
                ActiveSessionForm = SessionForms.FirstOrDefault();
            }
        }
    }

    /// <inheritdoc/>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The view model owns the forms, so they must not be used once it is disposed.
            foreach (var sessionForm in SessionForms)
            {
                sessionForm.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    [RelayCommand]
    private async Task StartAsync()
    {
        if (ActiveSessionForm is null)
        {
            throw new InvalidOperationException("No active session form.");
        }

        var validationResult = ActiveSessionForm.Validate();
        if (!validationResult.IsValid)
        {
            // On a validation failure the errors are shown and the dialog stays open without a
            // Result.
            await messageBoxService.ShowErrorAsync(validationResult);
            return;
        }

        // If the form declines to confirm, nothing is saved and the dialog stays open.
        if (await ActiveSessionForm.ConfirmSessionStartAsync())
        {
            var sessionOptions = ActiveSessionForm.ToSessionOptions();
            Result = new SessionConfiguratorResult(sessionOptions);

            // Settings are saved only on a confirmed start, so cancelling never changes the
            // remembered form.
            SaveSettings();
            Close(true);
        }
    }

    private void SaveSettings()
    {
        sessionConfiguratorSettings.ActiveSessionFormKey = ActiveSessionForm?.Key;

        ActiveSessionForm?.SaveSettings();
    }

    [RelayCommand]
    private void Cancel()
    {
        Close(false);
    }

    /// <inheritdoc/>
    public void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions);

        // Picks the first form, in SessionForms order, that accepts the options; if none does, the
        // options are ignored. Because this sets ActiveSessionForm, the restore step in
        // OnActivated leaves it alone when it runs later.
        var form = SessionForms.FirstOrDefault(f => f.CanLoadSessionOptions(sessionOptions));
        if (form is not null)
        {
            form.LoadSessionOptions(sessionOptions);
            ActiveSessionForm = form;
        }
    }

    /// <inheritdoc/>
    public override async Task<bool> CanCloseAsync(bool? dialogResult, CancellationToken cancellationToken = default)
    {
        // The && short-circuits, so the form is asked only when the base allows closing, and with
        // no active form the base decides alone.
        return await base.CanCloseAsync(dialogResult, cancellationToken)
            && (ActiveSessionForm is null
                || await ActiveSessionForm.CanCloseAsync(dialogResult, cancellationToken));
    }
}
