using System.IO;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Services;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations.Flows;

/// <summary>
/// Represents a flow that activates the license offline using a license activation request and requires manually importing the token in a separate step.
/// </summary>
internal class OfflineActivationFlow : IOfflineActivationFlow
{
	/// <summary>
	/// The activation loader.
	/// </summary>
	private readonly IActivationLoader activationLoader;

	/// <summary>
	/// The message box service.
	/// </summary>
	private readonly IMessageBoxService messageBoxService;

	/// <summary>
	/// The file picker service.
	/// </summary>
	private readonly IFilePickerService filePickerService;

	/// <summary>
	/// The activation fingerprint provider.
	/// </summary>
	private readonly IActivationFingerprintProvider fingerprintProvider;

	/// <summary>
	/// The tracking information provider.
	/// </summary>
	private readonly ITrackingInfo trackingInfo;

	/// <summary>
	/// The activation import flow.
	/// </summary>
	private readonly IActivationImportFlow activationImportFlow;

	/// <summary>
	/// The logger.
	/// </summary>
	private readonly ILogger<OfflineActivationFlow> logger;

	/// <summary>
	/// Initializes a new instance of the <see cref="OfflineActivationFlow" /> class.
	/// </summary>
	/// <param name="activationLoader">The activation loader.</param>
	/// <param name="messageBoxService">The message box service.</param>
	/// <param name="filePickerService">The file picker service.</param>
	/// <param name="fingerprintProvider">The activation fingerprint provider.</param>
	/// <param name="trackingInfo">The tracking information provider.</param>
	/// <param name="activationImportFlow">The activation import flow.</param>
	/// <param name="logger">The logger.</param>
	/// <exception cref="System.ArgumentNullException">
	/// Thrown when any parameter is <see langword="null" />.
	/// </exception>
	public OfflineActivationFlow(
		IActivationLoader activationLoader,
		IMessageBoxService messageBoxService,
		IFilePickerService filePickerService,
		IActivationFingerprintProvider fingerprintProvider,
		ITrackingInfo trackingInfo,
		IActivationImportFlow activationImportFlow,
		ILogger<OfflineActivationFlow> logger)
	{
		this.activationLoader = activationLoader ?? throw new ArgumentNullException(nameof(activationLoader));
		this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
		this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
		this.fingerprintProvider = fingerprintProvider ?? throw new ArgumentNullException(nameof(fingerprintProvider));
		this.trackingInfo = trackingInfo ?? throw new ArgumentNullException(nameof(trackingInfo));
		this.activationImportFlow = activationImportFlow ?? throw new ArgumentNullException(nameof(activationImportFlow));
		this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
	}

	/// <inheritdoc />
	public async Task<bool> ActivateOfflineAsync(string licenseKey, CancellationToken cancellationToken = default)
	{
		await this.messageBoxService.ShowInfoAsync(Strings.Activation_ExportActivationRequestMessage);

		// A cancelled or failed save stops the flow before the user is asked to import a response.
		if (!await this.SaveActivationRequestAsync(licenseKey, cancellationToken))
		{
			return false;
		}

		await this.messageBoxService.ShowInfoAsync(Strings.Activation_ImportLicenseMessage);

		return await activationImportFlow.ImportActivationAsync(cancellationToken);
	}

	private async Task<bool> SaveActivationRequestAsync(string licenseKey, CancellationToken cancellationToken)
	{
		// An existing activation id is sent with the request so the server can relate it to the
		// previous activation; it is null when nothing is stored.
		ActivationToken? token = await this.activationLoader.GetActivationAsync(cancellationToken);

		// The loop repeats the save dialog after every write error until the user writes
		// successfully or cancels the picker.
		while (true)
		{
			string defaultFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "WelvoTec-Activation-Request.req");
			string? path = await this.filePickerService.SelectSaveFileAsync(
				Strings.Activation_ActivationRequestFileFilter,
				defaultFileName,
				cancellationToken);

			if (path == null)
			{
				return false;
			}

			// The request is rebuilt on every pass, so the fingerprints are read again for each
			// attempt.
			byte[] contents = OfflineActivationFile.Serialize(new OfflineActivationRequest
			{
				ActivationId = token?.ActivationId,
				LicenseKey = licenseKey,
				MachineFingerprint = this.fingerprintProvider.GetMachineFingerprint(),
				UserFingerprint = this.fingerprintProvider.GetUserFingerprint(),
				MachineName = Environment.MachineName,
				UserName = Environment.UserName,
				UserId = this.trackingInfo.UserId,
			});

			try
			{
				await File.WriteAllBytesAsync(path, contents, cancellationToken);
				return true;
			}
			catch (Exception ex) when (ex is not OperationCanceledException)
			{
				// The user sees a generic message while the exception detail goes only to the log.
				await this.messageBoxService.ShowErrorAsync(Strings.Activation_ActivationRequestFileWriteErrorMessage);
				this.logger.LogError(ex, "Failed to save license activation request file.");
			}
		}
	}
}
