using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for choosing directories using the Windows Explorer user interface.
/// </summary>
internal interface IDirectoryPickerService
{
    /// <summary>
    /// Asynchronously opens a Select Folder dialog box that has the specified initial directory path.
    /// </summary>
    /// <param name="initialDirectoryPath">The directory that is displayed when the dialog box is opened; otherwise, <c>null</c>.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>A <see cref="System.Threading.Tasks.Task{T}"/> that represents the
    /// asynchronous operation.  Contains the selected directory path if the result was OK; otherwise, <c>null</c>.</returns>
    Task<string?> SelectDirectoryAsync(string? initialDirectoryPath = null, CancellationToken cancellationToken = default);
}
