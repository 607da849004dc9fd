using System.ComponentModel;
using System.Windows;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines settings for a WPF window's position and size.
/// </summary>
internal interface IWindowSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Gets or sets the distance between the left edge of the window and
    /// the left edge of the virtual screen.
    /// </summary>
    double Left { get; set; }

    /// <summary>
    /// Gets or sets the distance between the top edge of the window and the
    /// top edge of the virtual screen.
    /// </summary>
    double Top { get; set; }

    /// <summary>
    /// Gets or sets the height of the window.
    /// </summary>
    double Height { get; set; }

    /// <summary>
    /// Gets or sets the width of the window.
    /// </summary>
    double Width { get; set; }

    /// <summary>
    /// Gets or sets the window's current state (normal, minimized, or maximized).
    /// </summary>
    WindowState WindowState { get; set; }
}
