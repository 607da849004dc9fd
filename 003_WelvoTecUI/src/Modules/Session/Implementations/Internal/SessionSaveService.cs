/*
 * Saves the session's profiling results to a file. TrySaveAsync works out the target path and
 * pauses all database access so the file is unlocked. On a worker thread it moves a temporary
 * file, or copies a permanent one, to the target, then reopens it with the same object cache and
 * installs it as the source's database. On success the results become non-temporary and are added
 * to recent files. Errors are logged, reported with a disk-full or generic message, and returned
 * as Failed. SaveAsync wraps this in the session lock; the close service calls TrySaveAsync under
 * a lock it already holds.
 */
namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

using System.IO;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Data;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;
using WelvoTec.Web.Client.Tracking;

internal class SessionSaveService : ISessionSaveService
{
    private readonly IFilePickerService filePickerService;
    private readonly IMessageBoxService messageBoxService;
    private readonly IProgressService progressService;
    private readonly IRecentFileService recentFileService;
    private readonly ITrackingService trackingService;
    private readonly ILogger<SessionSaveService> logger;

    public SessionSaveService(IFilePickerService filePickerService, IMessageBoxService messageBoxService, IProgressService progressService, IRecentFileService recentFileService, ITrackingService trackingService, ILogger<SessionSaveService> logger)
    {
        this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
        this.recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
        this.trackingService = trackingService ?? throw new ArgumentNullException(nameof(trackingService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public ICommand CreateSaveCommand(ISessionState state, bool saveAs)
    {
        ArgumentNullException.ThrowIfNull(state);

        // Observing DatabaseSource.IsTemporary re-queries the command once a save makes the
        // results permanent.
        return CommandHelper.CreateCommand(() => SaveAsync(state, saveAs),() => CanSave(state, saveAs))
            .ObservesProperty(state, state => state.Lock.IsLocked)
            .ObservesProperty(state, state => state.DatabaseSource)
            .ObservesProperty(state, state => state.DatabaseSource.IsTemporary);
    }

    private bool CanSave(ISessionState state, bool saveAs)
    {
        // Plain save is offered only for temporary results, since a permanent file already holds
        // them. Save As works for any open results.
        return state.Lock.IsLocked == false && state.DatabaseSource != null && (state.DatabaseSource.IsTemporary || saveAs);
    }

    public async Task<SessionOperationResult> SaveAsync(ISessionState state, bool saveAs, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        using var _ = await state.Lock.LockAsync(cancellationToken);
        return await TrySaveAsync(state, saveAs, cancellationToken);
    }

    public async Task<SessionOperationResult> TrySaveAsync(ISessionState state, bool saveAs, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        // With nothing open there is nothing to write, which counts as success.
        if (state.DatabaseSource == null)
            return SessionOperationResult.Succeeded;

        // Permanent results saved with saveAs false return their own path. The move or copy is
        // then skipped, and the file is only reopened.
        var savePath = await GetSavePathAsync(state.DatabaseSource, saveAs, cancellationToken);
        if (string.IsNullOrEmpty(savePath))
            return SessionOperationResult.Canceled;

        var oldPath = state.DatabaseSource.ProfilerDatabase.FileName;
        try
        {
            // While paused, every reader lock has been released and the source's file handle
            // dropped. Ending the pause relocks the file that ProfilerDatabase names at that
            // moment: the saved path after a successful assignment below, or the old path if the
            // work threw.
            using (await state.DatabaseSource.PauseAccessAsync(cancellationToken))
            using (progressService.ShowProgress(Strings.SavingResultsEllipsis))
                state.DatabaseSource.ProfilerDatabase = await Task.Run(() =>
                {
                    // Any existing database at the target, other than the source itself, is removed
                    // first, so the move or copy does not collide with it.
                    if (!PathHelper.PathEquals(savePath, oldPath))
                    {
                        ProfilerDatabase.Delete(savePath);
                        // A temporary file is moved, so no second copy is left behind. A permanent
                        // one is copied, leaving the original in place.
                        if (state.DatabaseSource.IsTemporary)
                            File.Move(oldPath, savePath, overwrite: true);
                        else
                            ProfilerDatabase.Copy(oldPath, savePath);
                    }
                    // Reopening with the current Objects satisfies the ProfilerDatabase setter,
                    // which rejects a database with a different object cache.
                    return ProfilerDatabase.Open(savePath, state.DatabaseSource.ProfilerDatabase.Objects);
                }, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            logger.LogInformation(ex, "Cannot save '{FilePath}'.", savePath);

            // Either of the two HResult values checked by IsDiskFullException gets the disk-full
            // message; every other failure gets the generic save message.
            if (IsDiskFullException(ex))
                await messageBoxService.ShowErrorAsync(Strings.DiskFullCannotSaveMessage);
            else
                await messageBoxService.ShowErrorAsync(Strings.FileSaveErrorMessage);
            return SessionOperationResult.Failed;
        }

        // The results now live at the user's path: no longer temporary, so closing neither asks
        // again nor deletes the saved file.
        state.DatabaseSource.IsTemporary = false;

        recentFileService.AddFile(savePath);
        trackingService.Track("Profiling Results Saved");

        return SessionOperationResult.Succeeded;
    }

    private static bool IsDiskFullException(Exception ex) => ex.HResult == unchecked((int)0x80070027) || ex.HResult == unchecked((int)0x80070070);

    private async Task<string?> GetSavePathAsync(ISessionDatabaseSource databaseSource, bool saveAs, CancellationToken cancellationToken)
    {
        if (!databaseSource.IsTemporary && !saveAs)
            return databaseSource.ProfilerDatabase.FileName;

        string defaultFileName;
        if (databaseSource.IsTemporary)
        {
            // The session title is read through a database connection, which waits for a reader
            // lock, and becomes the basis of the suggested file name.
            var title = await databaseSource.SessionDatabase.InvokeAsync(c => c.Connection.Headers.SessionOptions?.Title, cancellationToken);
            // Remove invalid characters from file name
            if (title != null) title = PathHelper.FormatFileName(title);
            // With no title, or one left empty after invalid characters are removed, the base name
            // falls back to PerformanceResults. For example, a title that is already a valid file
            // name, saved at 14:05:09, becomes title-<yyyyMMdd>-140509 plus the database
            // extension.
            if (string.IsNullOrEmpty(title)) title = "PerformanceResults";

            var now = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            defaultFileName = title + "-" + now + Strings.ProfilingDatabaseFileExtension;
        }
        else
        {
            // Save As of permanent results suggests the current file's path.
            defaultFileName = databaseSource.ProfilerDatabase.FileName;
        }

        // Dismissing the picker yields a null or empty path, which TrySaveAsync turns into
        // Canceled.
        return await filePickerService.SelectSaveFileAsync(Strings.ProfilingDatabasesFileFilter, defaultFileName, cancellationToken: cancellationToken);
    }
}
