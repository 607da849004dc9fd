using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.About.Interfaces;

/// <summary>
/// Entry point for showing the About dialog, with optional cancellation.
/// </summary>
internal interface IAboutService
{
    /// <summary>
    /// Asynchronously shows the About dialog.
    /// </summary>
    Task ShowAboutAsync(CancellationToken cancellationToken = default);
}
