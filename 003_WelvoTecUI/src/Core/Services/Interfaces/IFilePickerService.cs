using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for choosing files using the Windows Explorer user interface.
/// </summary>
internal interface IFilePickerService
{
    /// <summary>
    /// Asynchronously opens a File Open dialog box that has the specified filter and initial file path.
    /// </summary>
    /// <param name="filter">The filter string. The value can be <c>null</c> if no filter should be applied.</param>
    /// <param name="initialFilePath">The file that is selected when the dialog box is opened; otherwise, <c>null</c>.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>A <see cref="System.Threading.Tasks.Task{T}"/> that represents the
    /// asynchronous operation.  Contains the selected file path if the result was OK; otherwise, <c>null</c>.</returns>
    Task<string?> SelectExistingFileAsync(string? filter = null, string? initialFilePath = null, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously opens a File Save dialog box that has the specified filter and initial file path.
    /// </summary>
    /// <param name="filter">The filter string. The value can be <c>null</c> if no filter should be applied.</param>
    /// <param name="initialFilePath">The file that is selected when the dialog box is opened; otherwise, <c>null</c>.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>A <see cref="System.Threading.Tasks.Task{T}"/> that represents the
    /// asynchronous operation.  Contains the selected file path if the result was OK; otherwise, <c>null</c>.</returns>
    Task<string?> SelectSaveFileAsync(string? filter = null, string? initialFilePath = null, CancellationToken cancellationToken = default);
}
