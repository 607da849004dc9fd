using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// View-model behind a window. CanCloseAsync receives the pending dialog result, which may be null,
/// and the view stays open when it returns false.
/// </summary>
internal interface IWindowViewModel : IViewModel
{
    /// <summary>
    /// Fired when the view-model is requesting to close its associated view.
    /// </summary>
    event EventHandler<CloseRequestedEventArgs>? CloseRequested;

    /// <summary>
    /// Gets textual representation of the window title.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets the setting associated with the window.
    /// </summary>
    IWindowSettings WindowSettings { get; }

    /// <summary>
    /// Gets or sets whether the control is active.
    /// </summary>
    bool IsActive { get; set; }

    /// <summary>
    /// Asynchronously evaluates the current close status and returns a value indicating
    /// whether the associated view can be closed.
    /// </summary>
    Task<bool> CanCloseAsync(bool? dialogResult, CancellationToken cancellationToken = default);

    /// <summary>
    /// Requests the view-model to close its associated view.
    /// </summary>
    void Close();
}
