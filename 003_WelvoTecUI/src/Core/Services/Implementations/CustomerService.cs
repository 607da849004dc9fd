/*
 * Opens the support, license purchase and free license web pages by passing fixed addresses from
 * Urls to the browser service. The browser service logs and reports failures itself, so these
 * methods add no error handling of their own.
 */
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class CustomerService : ICustomerService
{
    private readonly IBrowserService browserService;

    public CustomerService(IBrowserService browserService)
    {
        this.browserService = browserService ?? throw new ArgumentNullException(nameof(browserService));
    }

    public async Task ContactSupportAsync(CancellationToken cancellationToken = default)
    {
        await browserService.OpenUrlAsync(Urls.Support, cancellationToken);
    }

    public async Task PurchaseLicenseAsync(CancellationToken cancellationToken = default)
    {
        await browserService.OpenUrlAsync(Urls.PurchaseLicense, cancellationToken);
    }

    public async Task GetFreeLicenseAsync(CancellationToken cancellationToken = default)
    {
        await browserService.OpenUrlAsync(Urls.FreeLicense, cancellationToken);
    }
}
