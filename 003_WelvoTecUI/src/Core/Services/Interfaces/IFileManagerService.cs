using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for viewing and managing the file system of the local host.
/// </summary>
internal interface IFileManagerService
{
    /// <summary>
    /// Selects and highlights a file by launching the file explorer host if required.
    /// </summary>
    Task<bool> SelectFileAsync(string filePath, bool openDirectory, CancellationToken cancellationToken = default);

    /// <summary>
    /// Opens a directory by launching the file explorer host if required.
    /// </summary>
    Task<bool> OpenDirectoryAsync(string directoryPath, CancellationToken cancellationToken = default);
}
