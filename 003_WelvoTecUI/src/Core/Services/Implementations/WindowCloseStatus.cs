namespace WelvoTec.UI.Core.Services.Implementations;

/// <summary>
/// Defines the close state  of the <see cref="Window" /> currently
/// managed by the collocated window view-model.
/// </summary>
internal enum WindowCloseStatus
{
    /// <summary>
    /// The window close state has not been requested.
    /// </summary>
    None,

    /// <summary>
    /// The window has requested to close and is evaluating the
    /// current view-model state before closing, including launching
    /// dialogs, etc.
    /// </summary>
    Requested,

    /// <summary>
    /// The current close state has been evaluated and the window is
    /// about to be safely closed.
    /// </summary>
    Confirmed,

    /// <summary>
    /// The window has closed.
    /// </summary>
    Closed
}
