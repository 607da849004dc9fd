using System.Windows;
using System.Windows.Threading;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Provides a collection of application-wide methods and events.
/// </summary>
internal interface IApplication
{
    /// <summary>
    /// Gets or sets the main window of an application.
    /// </summary>
    Window MainWindow { get; set; }

    /// <summary>
    /// Searches for a resource with the specified key and, if found,
    /// returns the associated resource; otherwise, returns <c>null</c>.
    /// </summary>
    object? TryFindResource(object resourceKey);

    /// <summary>
    /// Gets the dispatcher of the application's UI thread.
    /// </summary>
    Dispatcher Dispatcher { get; }

    /// <summary>
    /// Shuts down the application.
    /// </summary>
    void Shutdown();
}
