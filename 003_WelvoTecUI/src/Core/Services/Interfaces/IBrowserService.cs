using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for observing system web browser information
/// and launching browser programs.
/// </summary>
internal interface IBrowserService
{
    /// <summary>
    /// Gets information about the installed web browser programs.
    /// </summary>
    IBrowserInfo[] GetInstalledBrowsers();

    /// <summary>
    /// Asynchronously launches the shell command (web browser) used to open the
    /// specified url.
    /// </summary>
    Task OpenUrlAsync(string url, CancellationToken cancellationToken = default);
}
