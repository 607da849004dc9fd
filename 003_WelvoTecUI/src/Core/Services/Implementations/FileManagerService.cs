/*
 * Shows files and folders in Windows Explorer, turning missing paths and launch failures into
 * message boxes and a false result. SelectFileAsync highlights an existing file, or, when
 * openDirectory is set, falls back to its parent folder through OpenDirectoryAsync. Both paths end
 * in StartExplorerAsync, which launches explorer.exe with the argument string built for it.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using Exception = System.Exception;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class FileManagerService : IFileManagerService
{
    private readonly IMessageBoxService messageBoxService;
    private readonly ILogger<FileManagerService> logger;

    public FileManagerService(IMessageBoxService messageBoxService, ILogger<FileManagerService> logger)
    {
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<bool> SelectFileAsync(string filePath, bool openDirectory, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(filePath);

        if (File.Exists(filePath))
        {
            // The /select switch opens the containing folder with the file highlighted; the path
            // is quoted so spaces in it survive.
            return await StartExplorerAsync("/select,\"" + filePath + "\"");
        }
        else if (!openDirectory)
        {
            await messageBoxService.ShowInfoAsync(Strings.FileNotFoundErrorMessage);
            return false;
        }

        string? directoryPath = null;
        try
        {
            directoryPath = Path.GetDirectoryName(filePath);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to get parent directory of file {FilePath}.", filePath);
        }

        // A path with no directory part, such as "report.txt", or a root path gives null or empty
        // and is reported as a missing directory; a GetDirectoryName failure also ends here.
        if (string.IsNullOrEmpty(directoryPath))
        {
            await messageBoxService.ShowInfoAsync(Strings.DirectoryNotFoundErrorMessage);
            return false;
        }

        return await OpenDirectoryAsync(directoryPath, cancellationToken);
    }

    public async Task<bool> OpenDirectoryAsync(string directoryPath, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(directoryPath);

        if (!Directory.Exists(directoryPath))
        {
            await messageBoxService.ShowInfoAsync(Strings.DirectoryNotFoundErrorMessage);
            return false;
        }

        return await StartExplorerAsync("\"" + directoryPath + "\"");
    }

    private async Task<bool> StartExplorerAsync(string arguments)
    {
        try
        {
            // The process object is disposed at once; true means explorer.exe was started, not
            // that it found the path.
            Process.Start("explorer.exe", arguments).Dispose();
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to start Windows Explorer.");
            await messageBoxService.ShowErrorAsync(Strings.WindowsExplorerStartErrorMessage);
            return false;
        }

        return true;
    }
}
