using System.Windows.Media.Imaging;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines information about an installed browser program that can be opened
/// using the <see cref="IBrowserService"/>.
/// </summary>
internal interface IBrowserInfo
{
    /// <summary>
    /// Gets the canonical name of the browser service.
    /// </summary>
    string? CanonicalName { get; }

    /// <summary>
    /// Gets the name of the browser service typically displayed by the operating system.
    /// </summary>
    string? DisplayName { get; }

    /// <summary>
    /// Gets the small icon representing the browser service.
    /// </summary>
    BitmapSource? SmallIcon { get; }

    /// <summary>
    /// Gets the large icon representing the browser service.
    /// </summary>
    BitmapSource? LargeIcon { get; }

    /// <summary>
    /// Gets the operating system command line used to open the specified url.
    /// </summary>
    string? OpenCommand { get; }
}
