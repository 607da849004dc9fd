using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations.Flows;

/// <summary>
/// Represents a flow that validates the stored activation and displays appropriate messages based on the activation status and mode.
/// </summary>
internal class ActivationValidationFlow : IActivationValidationFlow
{
	/// <summary>
	/// The activation refresh flow.
	/// </summary>
	private readonly IActivationRefreshFlow activationRefreshFlow;

	/// <summary>
	/// The activation loader.
	/// </summary>
	private readonly IActivationLoader activationLoader;

	/// <summary>
	/// The activation fingerprint provider.
	/// </summary>
	private readonly IActivationFingerprintProvider fingerprintProvider;

	/// <summary>
	/// The message box service.
	/// </summary>
	private readonly IMessageBoxService messageBoxService;

	/// <summary>
	/// The product information service.
	/// </summary>
	private readonly IProductInfo productInfo;

	/// <summary>
	/// Initializes a new instance of the <see cref="ActivationValidationFlow" /> class.
	/// </summary>
	/// <param name="activationRefreshFlow">The activation refresh flow.</param>
	/// <param name="activationLoader">The activation loader.</param>
	/// <param name="fingerprintProvider">The activation fingerprint provider.</param>
	/// <param name="messageBoxService">The message box service.</param>
	/// <param name="productInfo">The product information service.</param>
	/// <exception cref="System.ArgumentNullException">
	/// Thrown when any parameter is <see langword="null" />.
	/// </exception>
	public ActivationValidationFlow(
		IActivationRefreshFlow activationRefreshFlow,
		IActivationLoader activationLoader,
		IActivationFingerprintProvider fingerprintProvider,
		IMessageBoxService messageBoxService,
		IProductInfo productInfo)
	{
		this.activationRefreshFlow = activationRefreshFlow ?? throw new ArgumentNullException(nameof(activationRefreshFlow));
		this.activationLoader = activationLoader ?? throw new ArgumentNullException(nameof(activationLoader));
		this.fingerprintProvider = fingerprintProvider ?? throw new ArgumentNullException(nameof(fingerprintProvider));
		this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
		this.productInfo = productInfo ?? throw new ArgumentNullException(nameof(productInfo));
	}

	/// <inheritdoc />
	public async Task<bool> ValidateActivationAsync(bool refresh, CancellationToken cancellationToken = default)
	{
		// A refresh failure is not caught here, so any exception from the refresh flow propagates
		// before the stored token is read.
		if (refresh)
		{
			await activationRefreshFlow.RefreshActivationAsync(cancellationToken);
		}

		ActivationToken? token = await activationLoader.GetActivationAsync(cancellationToken);

		// No stored activation is reported as invalid without showing any message.
		if (token == null)
		{
			return false;
		}

		return await ValidateTokenAsync(token, TokenValidationMode.Normal, cancellationToken);
	}

	/// <inheritdoc />
	public async Task<bool> ValidateTokenAsync(ActivationToken token, TokenValidationMode mode, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(token);

		// A null message means the token passed every check; any non-null value is shown to the
		// user.
		string? errorMsg = this.GetErrorMessage(token, mode);

		if (errorMsg == null)
		{
			return true;
		}

		// Normal startup validation shows the problem as information, while imported or other
		// modes show it as an error.
		if (mode == TokenValidationMode.Normal)
		{
			await this.messageBoxService.ShowInfoAsync(errorMsg);
		}
		else
		{
			await this.messageBoxService.ShowErrorAsync(errorMsg);
		}

		return false;
	}

	private string? GetErrorMessage(ActivationToken token, TokenValidationMode mode)
	{
		// The machine and user match is checked first, so a copied token reports a mismatch even
		// when it is also expired or deactivated.
		if (!this.fingerprintProvider.MatchFingerprints(token))
		{
			return Strings.Activation_TokenFingerprintMismatchMessage;
		}

		switch (token.ActivationStatus)
		{
			case ActivationStatus.Activated:
				if (token.IsExpired)
				{
					// An imported token that has already expired gets its own message regardless
					// of license type.
					if (mode == TokenValidationMode.Import)
					{
						return Strings.Activation_ImportedTokenExpiredMessage;
					}

					if (token.LicenseType != LicenseType.Trial)
					{
						return Strings.Activation_TokenExpiredMessage;
					}

					return Strings.Activation_TrialExpiredMessage;
				}

				// A license may limit which product releases it covers; a build released after
				// that limit is rejected even while the license is still active.
				if (!token.IsReleaseAllowed(this.productInfo.ReleaseTime))
				{
					// The null-forgiving operator assumes a disallowed release always means
					// MaxReleaseTime is set.
					return string.Format(Strings.Activation_MaxReleaseTimeExceededMessage, token.MaxReleaseTime!.Value.ToLocalTime());
				}

				return null;

			case ActivationStatus.Deactivated:
				return Strings.Activation_DeactivatedMessage;

			case ActivationStatus.Expired:
				if (token.LicenseType != LicenseType.Trial)
				{
					return Strings.Activation_LicenseExpiredMessage;
				}

				return Strings.Activation_TrialExpiredMessage;

			// Any status added later falls here and blocks use instead of passing silently.
			default:
				return Strings.Activation_UnsupportedStatusMessage;
		}
	}
}
