/*
 * Opens a saved profiling results file into the session. The UI command passes an optional path,
 * OpenAsync takes the session lock, and TryOpenAsync does the work. TryOpenAsync asks for a file
 * when none is given and closes the current results through the close service. It then loads the
 * database on a worker thread behind a progress indicator and installs it as a completed,
 * non-temporary source. Load failures are logged, shown with a message chosen by the file's format
 * version, and returned as Failed; cancellation is rethrown.
 */
namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

using System.IO;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Data;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;
using WelvoTec.Web.Client.Tracking;

internal class SessionOpenService : ISessionOpenService
{
    private readonly IActivationService activationService;
    private readonly IFilePickerService filePickerService;
    private readonly IMessageBoxService messageBoxService;
    private readonly IRecentFileService recentFileService;
    private readonly IProgressService progressService;
    private readonly ITrackingService trackingService;
    private readonly ILogger<SessionOpenService> logger;

    public SessionOpenService(IActivationService activationService, IFilePickerService filePickerService, IMessageBoxService messageBoxService, IRecentFileService recentFileService, IProgressService progressService, ITrackingService trackingService, ILogger<SessionOpenService> logger)
    {
        this.activationService = activationService ?? throw new ArgumentNullException(nameof(activationService));
        this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
        this.progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
        this.trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public ICommand CreateOpenCommand(ISessionState state)
    {
        ArgumentNullException.ThrowIfNull(state);

        // The parameter may be a path or null. A non-empty path enables the command only if that
        // file exists. An empty or null one enables it and leads to the file picker.
        return CommandHelper.CreateCommand<object>(filePath => OpenAsync(state, filePath as string), filePath => state.Lock.IsLocked == false && (string.IsNullOrEmpty(filePath as string) || File.Exists(filePath as string)) && activationService.IsActivated).ObservesProperty(state, state => state.Lock.IsLocked).ObservesProperty(activationService, state => state.IsActivated);
    }

    public async Task<SessionOperationResult> OpenAsync(ISessionState state, string? filePath = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        using var _ = await state.Lock.LockAsync(cancellationToken);
        return await TryOpenAsync(state, filePath, cancellationToken);
    }

    private async Task<SessionOperationResult> TryOpenAsync(ISessionState state, string? filePath, CancellationToken cancellationToken)
    {
        // With no path the user picks one. Dismissing the picker returns Canceled before anything
        // is closed.
        if (string.IsNullOrEmpty(filePath))
        {
            filePath = await filePickerService.SelectExistingFileAsync(Strings.ProfilingDatabasesFileFilter, cancellationToken: cancellationToken);
            if (string.IsNullOrEmpty(filePath))
                return SessionOperationResult.Canceled;
        }

        if (state.DatabaseSource != null)
        {
            // The current results are closed before loading. A canceled stop or save prompt
            // therefore keeps them open and aborts the open, while a later load failure leaves the
            // session with no results.
            var closeResult = await state.CloseService.TryCloseAsync(state, cancellationToken);
            if (closeResult != SessionOperationResult.Succeeded)
                return closeResult;
        }

        ProfilerDatabase profilerDatabase;
        try
        {
            // The progress indicator is disposed whether loading completes or throws. Task.Run
            // keeps file parsing off the UI thread; its token can only prevent the work from
            // starting, not stop an open already in progress.
            using (progressService.ShowProgress(Strings.LoadingResultsEllipsis))
                profilerDatabase = await Task.Run(() => ProfilerDatabase.Open(filePath), cancellationToken);
        }
        catch (OperationCanceledException)
        {
            // Rethrown so that cancellation is not reported as an unreadable file by the general
            // catch below.
            throw;
        }
        catch (ProfilerDatabaseFormatException ex)
        {
            logger.LogInformation(ex, "Cannot open '{FilePath}' because of invalid file format.", filePath);
            string errorMessage;
            // A format newer than the library gets the newer-version message. An older format
            // listed in OldFormats reports that entry's first and last compatible product
            // versions. Any other case, including a format error with no version, gets the generic
            // format message.
            if (ex.FormatVersion.HasValue && ex.FormatVersion.Value > ProfilerDatabase.LibraryFormatVersion)
                errorMessage = Strings.FileOpenNewerVersionErrorMessage;
            else if (ex.FormatVersion.HasValue && ex.FormatVersion.Value < ProfilerDatabase.LibraryFormatVersion && ProfilerDatabaseFormatInfo.OldFormats.FirstOrDefault(f => f.FormatVersion == ex.FormatVersion.Value) is { } old)
                errorMessage = string.Format(Strings.FileOpenOlderVersionErrorMessage, old.FirstCompatibleProductVersion, old.LastCompatibleProductVersion);
            else
                errorMessage = Strings.FileOpenFormatErrorMessage;

            await messageBoxService.ShowErrorAsync(errorMessage);
            return SessionOperationResult.Failed;
        }
        catch (Exception ex)
        {
            logger.LogInformation(ex, "Cannot open '{FilePath}'.", filePath);
            await messageBoxService.ShowErrorAsync(Strings.FileOpenErrorMessage);
            return SessionOperationResult.Failed;
        }

        // Reached only after a successful load, so files that failed to open are never added to
        // the recent list.
        recentFileService.AddFile(filePath);

        // Constructing the source takes its file handle at once. IsCompleted marks the results as
        // finished, and IsTemporary stays false, so closing neither asks to save nor deletes the
        // file.
        state.DatabaseSource = new SessionDatabaseSource(profilerDatabase)
        {
            IsCompleted = true,
        };

        trackingService.Track("Profiling Results Opened");

        return SessionOperationResult.Succeeded;
    }
}
