using ActiproSoftware.Windows.Input;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for accessing global commands.
/// </summary>
internal interface IGlobalCommands
{
    #region File

    /// <summary>
    /// Gets the command used to create a new profiler session.
    /// </summary>
    CompositeCommand NewSession { get; }

    /// <summary>
    /// Gets the command used to open an existing profiler session.
    /// </summary>
    CompositeCommand OpenSession { get; }

    /// <summary>
    /// Gets the command used to close an existing profiler session.
    /// </summary>
    CompositeCommand CloseSession { get; }

    /// <summary>
    /// Gets the command used to save an existing profiler session.
    /// </summary>
    CompositeCommand SaveSession { get; }

    /// <summary>
    /// Gets the command used to save an existing profiler session under a new name.
    /// </summary>
    CompositeCommand SaveSessionAs { get; }

    #endregion

    #region Profiler

    /// <summary>
    /// Gets the command used to start a session.
    /// </summary>
    CompositeCommand StartSession { get; }

    /// <summary>
    /// Gets the command used to stop a session.
    /// </summary>
    CompositeCommand StopSession { get; }

    #endregion

    #region Timeline

    /// <summary>
    /// Gets the command used to select all time in the timeline view.
    /// </summary>
    CompositeCommand SelectAllTime { get; }

    #endregion

    /// <summary>
    /// Gets the command used to contact support.
    /// </summary>
    CompositeCommand ContactSupport { get; }

    /// <summary>
    /// Gets the command used to activate the application license.
    /// </summary>
    CompositeCommand ActivateLicense { get; }

    /// <summary>
    /// Gets the command used to open the application log folder.
    /// </summary>
    CompositeCommand OpenLogFolder { get; }

    /// <summary>
    /// Gets the command used to show the about box.
    /// </summary>
    CompositeCommand ShowAbout { get; }

    /// <summary>
    /// Gets the command used to exit the application.
    /// </summary>
    CompositeCommand ExitApplication { get; }
}
