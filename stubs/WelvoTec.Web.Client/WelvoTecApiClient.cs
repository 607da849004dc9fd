// Stand-in for the maker's Kiota-generated web API client: the root request builder.
using Microsoft.Kiota.Abstractions;
using WelvoTec.Web.Client.Api;

namespace WelvoTec.Web.Client;

public class WelvoTecApiClient : BaseRequestBuilder
{
    public WelvoTecApiClient(IRequestAdapter requestAdapter)
        : base(requestAdapter, "{+baseurl}", new Dictionary<string, object>())
    {
        PathParameters.TryAdd("baseurl", RequestAdapter.BaseUrl ?? string.Empty);
    }

    public ApiRequestBuilder Api => new(PathParameters, RequestAdapter);
}
