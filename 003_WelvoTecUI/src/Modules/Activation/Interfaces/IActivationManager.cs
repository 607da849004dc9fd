using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Interfaces;

/// <summary>
/// Licensing front end for the UI. Callers must handle a null token from GetActivationAsync. The
/// validate, activate and import methods all signal failure by returning false.
/// </summary>
internal interface IActivationManager
{
    /// <summary>
    /// Returns information about the current activation, or <c>null</c>
    /// if no valid activation is available.
    /// </summary>
    Task<ActivationToken?> GetActivationAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously evaluates the current activation to determine whether the
    /// profiler application is permitted to run or not. Returns <c>true</c> if
    /// profiling is allowed otherwise <c>false</c>.
    /// </summary>
    Task<bool> ValidateActivationAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Activate the application using the specified license key. Returns <c>true</c>
    /// if activation succeeded otherwise <c>false</c>.
    /// </summary>
    Task<bool> ActivateAsync(string licenseKey, CancellationToken cancellationToken = default);

    /// <summary>
    /// Import activation from a file specified by the <see cref="IFilePickerService"/>. Returns <c>true</c>
    /// if import succeeded otherwise <c>false</c>.
    /// </summary>
    Task<bool> ImportActivationAsync(CancellationToken cancellationToken = default);
}
