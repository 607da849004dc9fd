/*
 * Lets the user pick a folder with an OpenFolderDialog that the window service shows over an owner
 * window. It returns the chosen path, or null when the dialog does not report true.
 */
using Microsoft.Win32;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class DirectoryPickerService : IDirectoryPickerService
{
    private readonly IWindowService windowService;

    public DirectoryPickerService(IWindowService windowService)
    {
        this.windowService = windowService ?? throw new ArgumentNullException(nameof(windowService));
    }

    public async Task<string?> SelectDirectoryAsync(string initialDirectoryPath, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();

        var dialog = new OpenFolderDialog { InitialDirectory = GetInitialDirectory(initialDirectoryPath) };
        return await windowService.ShowPromptAsync<bool>((owner) => dialog.ShowDialog(owner) == true, cancellationToken) ? dialog.FolderName : null;
    }

    /// <summary>
    /// Blank input, or a path that GetFullPath rejects, gives an empty string so the dialog uses
    /// its default location; a relative path such as "logs" resolves against the current working
    /// directory.
    /// </summary>
    private static string GetInitialDirectory(string directoryPath)
    {
        if (string.IsNullOrWhiteSpace(directoryPath))
            return string.Empty;

        try
        {
            return Path.GetFullPath(directoryPath);
        }
        catch
        {
            return string.Empty;
        }
    }
}
