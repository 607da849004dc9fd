using Microsoft.Extensions.Logging;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using WelvoTec.Web.Client;
using WelvoTec.Web.Client.Helpers;

namespace WelvoTec.UI.Modules.Activation.Implementations.Flows;

/// <summary>
/// Represents a flow that deactivates a license with an online connection to the WelvoTec Web API.
/// </summary>
internal class OnlineDeactivationFlow : IOnlineDeactivationFlow
{
	/// <summary>
	/// The API client.
	/// </summary>
	private readonly WelvoTecApiClient apiClient;

	/// <summary>
	/// The logger.
	/// </summary>
	private readonly ILogger<OnlineDeactivationFlow> logger;

	/// <summary>
	/// Initializes a new instance of the <see cref="OnlineDeactivationFlow" /> class.
	/// </summary>
	/// <param name="apiClient">The API client.</param>
	/// <param name="logger">The logger.</param>
	/// <exception cref="System.ArgumentNullException">
	/// Thrown when any parameter is <see langword="null" />.
	/// </exception>
	public OnlineDeactivationFlow(WelvoTecApiClient apiClient, ILogger<OnlineDeactivationFlow> logger)
	{
		this.apiClient = apiClient ?? throw new ArgumentNullException(nameof(apiClient));
		this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
	}

	/// <inheritdoc />
	public async Task<bool> DeactivateAsync(string activationId, bool quiet, CancellationToken cancellationToken = default)
	{
		// Null is rejected before the try block, so this exception reaches the caller instead of
		// being turned into false.
		ArgumentNullException.ThrowIfNull(activationId);

		try
		{
			// The delete request is retried up to three times. Every non-cancellation failure is
			// only logged and reported as false.
			await WebApiHelper.RetryAsync(() => this.apiClient.Api.Activations[activationId].DeleteAsync(cancellationToken: cancellationToken), 3, cancellationToken);
		}
		catch (Exception ex) when (ex is not OperationCanceledException)
		{
			this.logger.LogWarning(ex, "Deactivating activation failed.");
			return false;
		}

		return true;
	}
}
