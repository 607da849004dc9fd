// Stand-in for the maker's Kiota-generated web API client: /api/activations/{id}. The licence
// server can't be had, so refresh and deactivation are refused (LicenseServer.Refuse).
using Microsoft.Kiota.Abstractions;
using WelvoTec.Web.Client.Models;

namespace WelvoTec.Web.Client.Api.Activations.Item;

public class ActivationsItemRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter)
    : BaseRequestBuilder(requestAdapter, "{+baseurl}/api/activations/{id}", pathParameters)
{
    /// <summary>Refreshes the activation's token; always refused.</summary>
    public Task<ActivationResult?> PutAsync(ActivationRefreshParameters body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(body);
        return LicenseServer.Refuse<ActivationResult?>(cancellationToken);
    }

    /// <summary>Deactivates the activation; always refused.</summary>
    public Task DeleteAsync(Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = null, CancellationToken cancellationToken = default)
        => LicenseServer.Refuse<object?>(cancellationToken);
}
