using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines methods to manage and show a <see cref="Window"/> control.
/// </summary>
internal interface IWindowService
{
    /// <summary>
    /// Shows the specified <see cref="Window"/>.
    /// </summary>
    Task ShowMainWindowAsync(Window window, CancellationToken cancellationToken = default);

    /// <summary>
    /// Shows the specified <see cref="Window"/> as a modal dialog.
    /// </summary>
    Task<bool?> ShowDialogAsync(Window window, CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously calls the specified function with the current owner window and returns
    /// the task object.
    /// </summary>
    /// <param name="showPrompt">The action to perform.</param>
    /// <param name="cancellationToken">A cancellation token.</param>
    /// <returns>A <see cref="System.Threading.Tasks.Task{T}"/> that represents the asynchronous operation.</returns>
    Task<T?> ShowPromptAsync<T>(Func<Window, T> showPrompt, CancellationToken cancellationToken = default);
}
