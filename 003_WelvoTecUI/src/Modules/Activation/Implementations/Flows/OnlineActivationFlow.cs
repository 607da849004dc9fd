using Microsoft.Extensions.Logging;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using WelvoTec.Web.Client;
using WelvoTec.Web.Client.Helpers;
using WelvoTec.Web.Client.Licensing;
using WelvoTec.Web.Client.Models;
using WelvoTec.Web.Client.Tracking;
using WelvoTec.Web.Client.Tracking.Events;

namespace WelvoTec.UI.Modules.Activation.Implementations.Flows;

/// <summary>
/// Represents a flow that activates the current machine and user with an online connection to the WelvoTec Web API.
/// </summary>
internal class OnlineActivationFlow : IOnlineActivationFlow
{
	/// <summary>
	/// The activation loader.
	/// </summary>
	private readonly IActivationLoader activationLoader;

	/// <summary>
	/// The activation store.
	/// </summary>
	private readonly IActivationStore activationStore;

	/// <summary>
	/// The activation fingerprint provider.
	/// </summary>
	private readonly IActivationFingerprintProvider fingerprintProvider;

	/// <summary>
	/// The API client.
	/// </summary>
	private readonly WelvoTecApiClient apiClient;

	/// <summary>
	/// The message box service.
	/// </summary>
	private readonly IMessageBoxService messageBoxService;

	/// <summary>
	/// The online deactivation flow.
	/// </summary>
	private readonly IOnlineDeactivationFlow onlineDeactivationFlow;

	/// <summary>
	/// The tracking service.
	/// </summary>
	private readonly ITrackingService trackingService;

	/// <summary>
	/// The logger.
	/// </summary>
	private readonly ILogger<OnlineActivationFlow> logger;

	/// <summary>
	/// Initializes a new instance of the <see cref="OnlineActivationFlow" /> class.
	/// </summary>
	/// <param name="activationLoader">The activation loader.</param>
	/// <param name="activationStore">The activation store.</param>
	/// <param name="fingerprintProvider">The activation fingerprint provider.</param>
	/// <param name="apiClient">The API client.</param>
	/// <param name="messageBoxService">The message box service.</param>
	/// <param name="onlineDeactivationFlow">The online deactivation flow.</param>
	/// <param name="trackingService">The tracking service.</param>
	/// <param name="logger">The logger.</param>
	/// <exception cref="System.ArgumentNullException">
	/// Thrown when any parameter is <see langword="null" />.
	/// </exception>
	public OnlineActivationFlow(
		IActivationLoader activationLoader,
		IActivationStore activationStore,
		IActivationFingerprintProvider fingerprintProvider,
		WelvoTecApiClient apiClient,
		IMessageBoxService messageBoxService,
		IOnlineDeactivationFlow onlineDeactivationFlow,
		ITrackingService trackingService,
		ILogger<OnlineActivationFlow> logger)
	{
		this.activationLoader = activationLoader ?? throw new ArgumentNullException(nameof(activationLoader));
		this.activationStore = activationStore ?? throw new ArgumentNullException(nameof(activationStore));
		this.fingerprintProvider = fingerprintProvider ?? throw new ArgumentNullException(nameof(fingerprintProvider));
		this.apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
		this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
		this.onlineDeactivationFlow = onlineDeactivationFlow ?? throw new ArgumentNullException(nameof(onlineDeactivationFlow));
		this.trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
		this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
	}

	/// <inheritdoc />
	public async Task<OnlineActivationResult> ActivateOnlineAsync(string licenseKey, CancellationToken cancellationToken = default)
	{
		// The previous token is read before the new one is saved, so it can be deactivated
		// afterwards.
		ActivationToken? oldToken = await this.activationLoader.GetActivationAsync(cancellationToken);
		ActivationResult? result;

		try
		{
			// The request is retried up to three times through WebApiHelper; each retry rebuilds
			// the body and reads the fingerprints again.
			result = await WebApiHelper.RetryAsync(() => this.apiClient.Api.Activations.PostAsync(new()
			{
				LicenseKey = licenseKey,
				MachineFingerprint = this.fingerprintProvider.GetMachineFingerprint(),
				UserFingerprint = this.fingerprintProvider.GetUserFingerprint(),
				MachineName = Environment.MachineName,
				UserName = Environment.UserName,
			}, cancellationToken: cancellationToken), 3, cancellationToken);
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			// A ProblemDetails response counts as a server denial. Its Detail is shown when
			// present, otherwise status and title fill the template, with 0 and an empty title
			// standing in for missing values.
			string message = ex is ProblemDetails problemDetails
				? string.IsNullOrEmpty(problemDetails.Detail)
					? string.Format(Strings.Activation_OnlineActivationDeniedMessage, problemDetails.Status ?? 0, problemDetails.Title ?? string.Empty)
					: problemDetails.Detail
				: Strings.Activation_OnlineActivationFailedMessage;

			await this.messageBoxService.ShowErrorAsync(message);
			this.logger.LogWarning(ex, "Online license activation failed.");
			// A denial and a transport or other failure return different results so callers can
			// tell them apart.
			return ex is ProblemDetails ? OnlineActivationResult.Denied : OnlineActivationResult.Error;
		}

		// A successful call without a token counts as an error, and nothing is stored.
		if (result == null || string.IsNullOrEmpty(result.ActivationToken))
		{
			await this.messageBoxService.ShowErrorAsync(Strings.Activation_OnlineActivationFailedMessage);
			this.logger.LogWarning("Online license activation returned empty result.");
			return OnlineActivationResult.Error;
		}

		// The new token is saved before the old activation is deactivated, so a failed
		// deactivation never leaves the user without a stored token.
		this.activationStore.SaveToken(result.ActivationToken);

		if (oldToken != null)
		{
			// Quiet deactivation returns false on failure rather than throwing, and its result is
			// ignored here.
			await this.onlineDeactivationFlow.DeactivateAsync(oldToken.ActivationId, quiet: true, cancellationToken);
		}

		await this.TrackActivationAsync(result.ActivationToken, cancellationToken);
		return OnlineActivationResult.Success;
	}

	/// <summary>
	/// Tracking runs only after activation has succeeded; a token that fails to decode is logged
	/// and skips the event without changing the result.
	/// </summary>
	private async Task TrackActivationAsync(string encodedToken, CancellationToken cancellationToken)
	{
		ActivationToken? token = null;

		try
		{
			token = await ActivationToken.DecodeAsync(encodedToken, cancellationToken);
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			this.logger.LogError(ex, "Decoding the activation token failed.");
		}

		if (token != null)
		{
			this.trackingService.Track(new LicenseActivatedEvent(token, LicenseActivationMethod.Online));
		}
	}
}
