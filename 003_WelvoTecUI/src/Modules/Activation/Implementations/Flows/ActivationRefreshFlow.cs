/*
 * Renews the current activation through the web API. The activation returned by the loader,
 * already decoded and fingerprint-checked, supplies the ID, and the machine and user names are
 * sent in a PUT to that activation. A non-empty token in the reply is saved to the store and true
 * is returned. No current activation, a failed request or an empty reply each return false without
 * touching the store.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using Microsoft.Extensions.Logging;
using WelvoTec.Web.Client;
using WelvoTec.Web.Client.Helpers;
using WelvoTec.Web.Client.Models;

namespace WelvoTec.UI.Modules.Activation.Implementations.Flows;

internal class ActivationRefreshFlow : IActivationRefreshFlow
{
    readonly IActivationLoader activationLoader;
    readonly IActivationStore activationStore;
    readonly WelvoTecApiClient apiClient;
    readonly ILogger<ActivationRefreshFlow> logger;

    public ActivationRefreshFlow(IActivationLoader activationLoader,
        IActivationStore activationStore,
        WelvoTecApiClient apiClient,
        ILogger<ActivationRefreshFlow> logger)
    {
        if (activationLoader == null)
            throw new ArgumentNullException(nameof(activationLoader));
        if (activationStore == null)
            throw new ArgumentNullException(nameof(activationStore));
        if (apiClient == null)
            throw new ArgumentNullException(nameof(apiClient));
        if (logger == null)
            throw new ArgumentNullException(nameof(logger));

        this.activationLoader = activationLoader;
        this.activationStore = activationStore;
        this.apiClient = apiClient;
        this.logger = logger;
    }

    public async Task<bool> RefreshActivationAsync(CancellationToken cancellationToken = default)
    {
        // Without a valid current activation there is nothing to refresh.
        if (await activationLoader.GetActivationAsync(cancellationToken) is not { } token)
            return false;

        var parameters = new ActivationRefreshParameters
        {
            MachineName = Environment.MachineName,
            UserName = Environment.UserName
        };

        ActivationResult result;
        try
        {
            // The request goes through WebApiHelper.RetryAsync with 3 as its retry argument.
            result = await WebApiHelper.RetryAsync(
                () => apiClient.Api.Activations[token.ActivationId].PutAsync(parameters, cancellationToken: cancellationToken), 3, cancellationToken);
        }
        catch (Exception exc) when (exc is not OperationCanceledException)
        {
            // Reached for every failure except cancellation, which the when filter lets propagate.
            logger.LogWarning(exc, "Refreshing the activation token failed.");
            return false;
        }

        if (result == null || string.IsNullOrEmpty(result.ActivationToken))
        {
            logger.LogWarning("Refreshing the activation token returned empty result.");
            return false;
        }

        activationStore.SaveToken(result.ActivationToken);
        return true;
    }
}
