// Stand-in for the maker's Kiota-generated web API client: /api/activations. The licence server
// can't be had, so activation is refused (LicenseServer.Refuse).
using Microsoft.Kiota.Abstractions;
using WelvoTec.Web.Client.Api.Activations.Item;
using WelvoTec.Web.Client.Models;

namespace WelvoTec.Web.Client.Api.Activations;

public class ActivationsRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter)
    : BaseRequestBuilder(requestAdapter, "{+baseurl}/api/activations", pathParameters)
{
    public ActivationsItemRequestBuilder this[string id]
    {
        get
        {
            ArgumentNullException.ThrowIfNull(id);
            var pathParameters = new Dictionary<string, object>(PathParameters) { ["id"] = id };
            return new ActivationsItemRequestBuilder(pathParameters, RequestAdapter);
        }
    }

    /// <summary>Activates a licence on this machine; always refused.</summary>
    public Task<ActivationResult?> PostAsync(ActivationRequest body, Action<RequestConfiguration<DefaultQueryParameters>>? requestConfiguration = null, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(body);
        return LicenseServer.Refuse<ActivationResult?>(cancellationToken);
    }
}
