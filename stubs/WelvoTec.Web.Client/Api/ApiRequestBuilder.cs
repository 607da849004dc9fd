// Stand-in for the maker's Kiota-generated web API client: builds requests under /api.
using Microsoft.Kiota.Abstractions;
using WelvoTec.Web.Client.Api.Activations;

namespace WelvoTec.Web.Client.Api;

public class ApiRequestBuilder(Dictionary<string, object> pathParameters, IRequestAdapter requestAdapter)
    : BaseRequestBuilder(requestAdapter, "{+baseurl}/api", pathParameters)
{
    public ActivationsRequestBuilder Activations => new(PathParameters, RequestAdapter);
}
