using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a mechanism for using specialized OwnerWindow type dialogs.
/// </summary>
internal interface IDialogService
{
    /// <summary>
    /// Shows the specified window, prevents direct user interaction with any other WPF window in the application,
    /// and returns the dialog result.
    /// </summary>
    /// <param name="view">The window to show.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>A <see cref="System.Threading.Tasks.Task{T}"/> that represents the asynchronous operation.</returns>
    Task<bool?> ShowDialogAsync(DialogView view, CancellationToken cancellationToken = default);
}
