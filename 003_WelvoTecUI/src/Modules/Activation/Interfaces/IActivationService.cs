/*
 * Exposes whether activation is in place and under which LicenseType, and raises property change
 * notifications so bindings follow both values. Two asynchronous, cancellable entry points return
 * a bool: one ensures activation and one shows the activation UI.
 */
using WelvoTec.Web.Client.Licensing;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Activation.Interfaces;

internal interface IActivationService : INotifyPropertyChanged
{
    bool IsActivated { get; }
    /// <summary>
    /// Nullable, so callers must handle the case where no license type is known.
    /// </summary>
    LicenseType? LicenseType { get; }

    Task<bool> EnsureActivationAsync(CancellationToken cancellationToken = default);

    Task<bool> ShowActivationAsync(CancellationToken cancellationToken = default);
}
