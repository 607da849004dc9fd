/*
 * Reads the stored activation token string, decodes it into an ActivationToken and returns it only
 * when the fingerprint provider accepts it. Every other outcome yields null, so callers treat a
 * missing, unreadable or foreign token alike. Cancellation is the one failure that escapes as an
 * exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Modules.Activation.Interfaces;
using Microsoft.Extensions.Logging;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal class ActivationLoader : IActivationLoader
{
    readonly IActivationStore activationStore;
    readonly IActivationFingerprintProvider fingerprintProvider;
    readonly ILogger<ActivationLoader> logger;

    public ActivationLoader(IActivationStore activationStore,
        IActivationFingerprintProvider fingerprintProvider,
        ILogger<ActivationLoader> logger)
    {
        if (activationStore == null)
            throw new ArgumentNullException(nameof(activationStore));
        if (fingerprintProvider == null)
            throw new ArgumentNullException(nameof(fingerprintProvider));
        if (logger == null)
            throw new ArgumentNullException(nameof(logger));

        this.activationStore = activationStore;
        this.fingerprintProvider = fingerprintProvider;
        this.logger = logger;
    }

    public async Task<ActivationToken> GetActivationAsync(CancellationToken cancellationToken = default)
    {
        var token = activationStore.LoadToken();
        // No stored token means not activated, and null is returned without logging.
        if (token == null)
            return null;

        ActivationToken activation;
        try
        {
            activation = await ActivationToken.DecodeAsync(token, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Rethrown before the general catch so that a cancelled decode is not logged and
            // reported as a broken token.
            throw;
        }
        catch (Exception exc)
        {
            logger.LogError(exc, "Decoding the activation token failed.");
            return null;
        }

        // A token that decodes but whose fingerprints do not match is discarded here, though this
        // class leaves it in the store.
        if (!fingerprintProvider.MatchFingerprints(activation))
        {
            logger.LogWarning("The activation token is discarded because of non-matching fingerprints.");
            return null;
        }

        return activation;
    }
}
