using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Support and licensing actions that hand off to the default email program or the default web
/// browser; each call can be cancelled.
/// </summary>
internal interface ICustomerService
{
    /// <summary>
    /// Asynchronously launches the default email provider to send an email to
    /// the support mailing list.
    /// </summary>
    Task ContactSupportAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously launches the license shop using the default web browser.
    /// </summary>
    Task PurchaseLicenseAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Asynchronously launches the license shop's free license page using the default web browser. 
    /// </summary>
    Task GetFreeLicenseAsync(CancellationToken cancellationToken = default);
}
