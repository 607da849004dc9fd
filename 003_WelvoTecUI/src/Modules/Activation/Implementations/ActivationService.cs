/*
 * Decides whether the application counts as activated and publishes the result through the
 * observable IsActivated and LicenseType properties. EnsureActivationAsync first validates the
 * existing activation behind a progress indicator and falls back to the activation dialog when
 * that fails. ShowActivationAsync opens the dialog directly and refreshes the license type only on
 * success. The license-type step reads IsActivated, so IsActivated must already hold the outcome
 * when it runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Views;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal partial class ActivationService : ObservableObject, IActivationService
{
    readonly IDialogService dialogService;
    readonly Func<ActivationView> activationViewFactory;
    readonly IActivationManager activationManager;
    readonly IProgressService progressService;

    /// <summary>
    /// Set only by EnsureActivationAsync, and ShowActivationAsync leaves it unchanged.
    /// </summary>
    [ObservableProperty]
    public partial bool IsActivated { get; private set; }

    [ObservableProperty]
    public partial LicenseType? LicenseType { get; private set; }

    public ActivationService(IDialogService dialogService,
        Func<ActivationView> activationViewFactory,
        IActivationManager activationManager,
        IProgressService progressService)
    {
        if (dialogService == null)
            throw new ArgumentNullException(nameof(dialogService));
        if (activationViewFactory == null)
            throw new ArgumentNullException(nameof(activationViewFactory));
        if (activationManager == null)
            throw new ArgumentNullException(nameof(activationManager));
        if (progressService == null)
            throw new ArgumentNullException(nameof(progressService));

        this.dialogService = dialogService;
        this.activationViewFactory = activationViewFactory;
        this.activationManager = activationManager;
        this.progressService = progressService;
    }

    public async Task<bool> EnsureActivationAsync(CancellationToken cancellationToken = default)
    {
        // Assigned before UpdateLicenseInfoAsync runs, because that method branches on
        // IsActivated.
        IsActivated = await PerformActivationAsync(cancellationToken);
        await UpdateLicenseInfoAsync(cancellationToken);
        return IsActivated;
    }

    async Task<bool> PerformActivationAsync(CancellationToken cancellationToken)
    {
        // The progress scope ends with this using block, before the dialog can appear.
        using (progressService.ShowProgress(Strings.CheckingLicenseEllipsis))
        {
            if (await activationManager.ValidateActivationAsync(cancellationToken))
                return true;
        }

        return await ShowActivationDialogAsync(cancellationToken);
    }

    public async Task<bool> ShowActivationAsync(CancellationToken cancellationToken = default)
    {
        var activated = await ShowActivationDialogAsync(cancellationToken);
        if (activated)
            await UpdateLicenseInfoAsync(cancellationToken);

        return activated;
    }

    /// <summary>
    /// The view's DataContext must implement IActivationViewModel. It is initialized before the
    /// dialog shows so the view opens with the stored activation's state, and the dialog result is
    /// unwrapped from bool? and returned.
    /// </summary>
    async Task<bool> ShowActivationDialogAsync(CancellationToken cancellationToken)
    {
        var activationView = activationViewFactory();
        await ((IActivationViewModel)activationView.DataContext).InitializeAsync(cancellationToken);
        var dialogResult = (bool?)await dialogService.ShowDialogAsync(activationView, cancellationToken);

        return dialogResult.Value;
    }

    /// <summary>
    /// With IsActivated false the license type is cleared without reading the store. Otherwise a
    /// missing or rejected activation also leaves it null.
    /// </summary>
    async Task UpdateLicenseInfoAsync(CancellationToken cancellationToken)
    {
        if (IsActivated)
        {
            var activation = await activationManager.GetActivationAsync(cancellationToken);
            this.LicenseType = activation?.LicenseType;
        }
        else
            this.LicenseType = null;
    }
}
