/*
 * Imports an activation from a file. The user picks a file, and its text is read as UTF-8, turned
 * into an OfflineActivationResponse and deciphered into a token string. That string is decoded,
 * validated in Import mode and only then saved to the activation store. A false result covers a
 * cancelled pick, unreadable content and a failed validation, and of these only the read failures
 * show a message here.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces.Flows;
using Microsoft.Extensions.Logging;
using WelvoTec.Web.Client.Helpers;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations.Flows;

internal class ActivationImportFlow : IActivationImportFlow
{
    readonly IFilePickerService filePickerService;
    readonly IMessageBoxService messageBoxService;
    readonly IActivationValidationFlow activationValidationFlow;
    readonly IActivationStore activationStore;
    readonly ILogger<ActivationImportFlow> logger;

    public ActivationImportFlow(IFilePickerService filePickerService,
        IMessageBoxService messageBoxService,
        IActivationValidationFlow activationValidationFlow,
        IActivationStore activationStore,
        ILogger<ActivationImportFlow> logger)
    {
        if (filePickerService == null)
            throw new ArgumentNullException(nameof(filePickerService));
        if (messageBoxService == null)
            throw new ArgumentNullException(nameof(messageBoxService));
        if (activationValidationFlow == null)
            throw new ArgumentNullException(nameof(activationValidationFlow));
        if (activationStore == null)
            throw new ArgumentNullException(nameof(activationStore));
        if (logger == null)
            throw new ArgumentNullException(nameof(logger));

        this.filePickerService = filePickerService;
        this.messageBoxService = messageBoxService;
        this.activationValidationFlow = activationValidationFlow;
        this.activationStore = activationStore;
        this.logger = logger;
    }

    public async Task<bool> ImportActivationAsync(CancellationToken cancellationToken = default)
    {
        var sourceFileName = await filePickerService.SelectExistingFileAsync(Strings.Activation_LicenseFileFilter, cancellationToken: cancellationToken);
        // No file was chosen, so false is returned quietly with no error message.
        if (sourceFileName == null)
            return false;

        OfflineActivationResponse response;
        string token;

        // Reading, parsing and deciphering share one handler, so a failure in any of them is
        // logged and reported with the same file-read error message.
        try
        {
            var utf8 = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
            var fileContent = await AsyncHelper.File.ReadAllTextAsync(sourceFileName, utf8, cancellationToken);
            response = OfflineActivationResponse.Create(fileContent);
            token = await response.DecipherAsync(cancellationToken);
        }
        catch (Exception exc)
        {
            logger.LogError(exc, "Importing the activation failed.");
            await messageBoxService.ShowErrorAsync(Strings.Activation_LicenseFileReadErrorMessage);
            return false;
        }

        // Decoding sits outside the try block, so an exception from it propagates to the caller
        // instead of producing the error message.
        var activationToken = await ActivationToken.DecodeAsync(token, cancellationToken);
        if (!await activationValidationFlow.ValidateTokenAsync(activationToken, TokenValidationMode.Import, cancellationToken))
            return false;

        // The deciphered token string is saved, not the raw file content, and only after
        // validation has succeeded.
        activationStore.SaveToken(token);

        return true;
    }
}
