using System;
using System.Collections.Generic;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Bars.Mvvm;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines an interface implemented by view-models used by context menu controls.
/// </summary>
internal interface IContextMenuViewModel
{
    /// <summary>
    /// Occurs when the context menu is opened.
    /// </summary>
    event EventHandler? Opened;

    /// <summary>
    /// Occurs when the context menu is closed.
    /// </summary>
    event EventHandler? Closed;

    /// <summary>
    /// Gets the collection of objects used to generate the
    /// content of the <see cref="ContextMenu"/>.
    /// </summary>
    IList<object> Items { get; }

    /// <summary>
    /// Gets or sets the mini-toolbar that will be displayed with the context menu.
    /// </summary>
    MiniToolBarViewModel? MiniToolBar { get; set; }

    /// <summary>
    /// Called when the context menu is opened.
    /// </summary>
    void OnOpened();

    /// <summary>
    /// Called when the context menu is closed.
    /// </summary>
    void OnClosed();
}
