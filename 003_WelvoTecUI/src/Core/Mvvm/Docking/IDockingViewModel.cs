using ActiproSoftware.Windows.Controls.Docking;

namespace WelvoTec.UI.Core.Mvvm.Docking;

/// <summary>
/// Defines a ViewModel that is associated with a <see cref="Tool"/>.
/// </summary>
internal interface IDockingViewModel : IViewModel
{
    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Gets or sets the state.
    /// </summary>
    DockingWindowState DockState { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the window is open (visible in the UI); otherwise, <c>false</c>.
    /// </summary>
    bool IsOpen { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the window is open (visible in the UI) by default; otherwise, <c>false</c>.
    /// </summary>
    bool IsOpenByDefault { get; set; }

    /// <summary>
    /// Gets or sets the tab index of this window's tabbed document group.
    /// </summary>
    int Index { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the window has the focus; otherwise, <c>false</c>.
    /// </summary>
    bool IsActive { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the close button should be rendered for the window; otherwise, <c>false</c>.
    /// </summary>
    bool CanClose { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the window should be removed from the window collection after closing.
    /// </summary>
    bool DestroyOnClose { get; set; }

    /// <summary>
    /// Gets or sets the window representation that will be serialized.
    /// </summary>
    string SerializationId { get; set; }

    /// <summary>
    /// Gets or sets the name of the window group.  A window group can be used to enforce mutual exclusion among sets
    /// of windows.  For example, only one window within the "MyWindowGroup" group can be visible or suspended at a time.
    /// </summary>
    string? WindowGroupName { get; set; }
}
