/*
 * Puts the activation flows behind one interface. Reading the current activation goes to the
 * loader, validation goes to the validation flow and importing goes to the import flow. Activation
 * by key goes to the online flow, with an optional offline fallback. ActivateAsync tries online
 * first: a denial ends it, and an error asks the user whether to go offline. Any other online
 * result, or a successful offline run, is followed by a validation pass with refresh set to false.
 * The message box service is used only for that offline question.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal class ActivationManager : IActivationManager
{
    readonly IActivationLoader activationLoader;
    readonly IActivationValidationFlow activationValidationFlow;
    readonly IOnlineActivationFlow onlineActivationFlow;
    readonly IOfflineActivationFlow offlineActivationFlow;
    readonly IActivationImportFlow activationImportFlow;
    readonly IMessageBoxService messageBoxService;

    public ActivationManager(IActivationLoader activationLoader,
                             IActivationValidationFlow activationValidationFlow,
                             IOnlineActivationFlow onlineActivationFlow,
                             IOfflineActivationFlow offlineActivationFlow,
                             IActivationImportFlow activationImportFlow,
                             IMessageBoxService messageBoxService)
    {
        if (activationLoader == null)
            throw new ArgumentNullException(nameof(activationLoader));
        if (activationValidationFlow == null)
            throw new ArgumentNullException(nameof(activationValidationFlow));
        if (onlineActivationFlow == null)
            throw new ArgumentNullException(nameof(onlineActivationFlow));
        if (offlineActivationFlow == null)
            throw new ArgumentNullException(nameof(offlineActivationFlow));
        if (activationImportFlow == null)
            throw new ArgumentNullException(nameof(activationImportFlow));
        if (messageBoxService == null)
            throw new ArgumentNullException(nameof(messageBoxService));

        this.activationLoader = activationLoader;
        this.activationValidationFlow = activationValidationFlow;
        this.onlineActivationFlow = onlineActivationFlow;
        this.offlineActivationFlow = offlineActivationFlow;
        this.activationImportFlow = activationImportFlow;
        this.messageBoxService = messageBoxService;
    }

    public async Task<ActivationToken> GetActivationAsync(CancellationToken cancellationToken = default)
    {
        return await activationLoader.GetActivationAsync(cancellationToken);
    }

    public async Task<bool> ValidateActivationAsync(CancellationToken cancellationToken = default)
    {
        // Always asks for refresh: true, whereas ActivateAsync validates with refresh: false
        // directly after activating.
        return await activationValidationFlow.ValidateActivationAsync(refresh: true, cancellationToken);
    }

    /// <summary>
    /// licenseKey is passed unchanged to both the online and the offline flow, and the view model
    /// passes null for a trial.
    /// </summary>
    public async Task<bool> ActivateAsync(string licenseKey, CancellationToken cancellationToken = default)
    {
        var result = await onlineActivationFlow.ActivateOnlineAsync(licenseKey, cancellationToken);
        switch (result)
        {
            // A denial is final, with no offline attempt and no validation.
            case OnlineActivationResult.Denied:
                return false;

            case OnlineActivationResult.Error:
            // Answering No stops here with false, and only Yes continues to the offline flow.
            if (await messageBoxService.ShowMessageBoxAsync(
                Strings.Activation_PerformOfflineActivationQuestion,
                System.Windows.MessageBoxButton.YesNo,
                System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.No)
                return false;

            if (!await offlineActivationFlow.ActivateOfflineAsync(licenseKey, cancellationToken))
                return false;

            // Reached only after a successful offline activation, and falls through to the final
            // validation.
            break;
        }

        // Every path not stopped above ends here, so ActivateAsync reports success only when the
        // newly obtained activation also validates.
        return await activationValidationFlow.ValidateActivationAsync(refresh: false, cancellationToken);
    }

    public async Task<bool> ImportActivationAsync(CancellationToken cancellationToken = default)
    {
        return await activationImportFlow.ImportActivationAsync(cancellationToken);
    }
}
