/*
 * Shows open and save file dialogs through the window service over an owner window, and returns
 * the selected file path or null on cancel. Both public methods split the initial path into a
 * directory and a file name, then share SelectFileAsync. SelectFileAsync retries once with both
 * values cleared if showing the dialog throws; a second failure propagates. The token is checked
 * only before the dialog opens.
 */
using Microsoft.Win32;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class FilePickerService : IFilePickerService
{
    private readonly IWindowService windowService;

    public FilePickerService(IWindowService windowService)
    {
        this.windowService = windowService ?? throw new ArgumentNullException(nameof(windowService));
    }

    public async Task<string?> SelectExistingFileAsync(string filter, string initialFilePath, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        OpenFileDialog dialog = new OpenFileDialog
        {
            Filter = filter,
            InitialDirectory = GetInitialDirectory(initialFilePath),
            FileName = GetInitialFileName(initialFilePath)
        };

        return await SelectFileAsync(dialog);
    }

    public async Task<string?> SelectSaveFileAsync(string filter, string initialFilePath, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        SaveFileDialog dialog = new SaveFileDialog
        {
            Filter = filter,
            InitialDirectory = GetInitialDirectory(initialFilePath),
            FileName = GetInitialFileName(initialFilePath)
        };

        return await SelectFileAsync(dialog);
    }

    private async Task<string?> SelectFileAsync(FileDialog dialog)
    {
        try
        {
            return await ShowDialogAsync(dialog);
        }
        catch
        {
            // Probably invalid initial directory or file name path
            dialog.InitialDirectory = string.Empty;
            dialog.FileName = string.Empty;

            return await ShowDialogAsync(dialog);
        }
    }

    private async Task<string?> ShowDialogAsync(FileDialog dialog)
    {
        return await windowService.ShowPromptAsync<bool>((owner) => dialog.ShowDialog(owner) == true) ? dialog.FileName : null;
    }

    /// <summary>
    /// GetDirectoryName returns null for a root such as "C:\", which is then used as the directory
    /// itself. A bare name like "a.txt" has an empty directory and leaves the default location.
    /// Otherwise "docs\a.txt" becomes the full path of "docs". Any exception gives an empty string.
    /// </summary>
    private static string GetInitialDirectory(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
            return string.Empty;

        try
        {
            var fileDirectory = Path.GetDirectoryName(filePath);
            if (fileDirectory == null)
                return filePath;
            if (fileDirectory == string.Empty)
                return string.Empty;

            return Path.GetFullPath(fileDirectory);
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// For "C:\docs\a.txt" this gives "a.txt"; blank input or an exception gives an empty string.
    /// </summary>
    private static string GetInitialFileName(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
            return string.Empty;

        try
        {
            return Path.GetFileName(filePath);
        }
        catch
        {
            return string.Empty;
        }
    }
}
