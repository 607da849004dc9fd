// Stand-in for the maker's licence server, which can't be had: every request is refused with the
// API's problem details (503); nothing is sent.
using WelvoTec.Web.Client.Models;

namespace WelvoTec.Web.Client;

internal static class LicenseServer
{
    public static Task<T> Refuse<T>(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromException<T>(new ProblemDetails
        {
            Status = 503,
            Title = "Service Unavailable",
            Detail = "The licence server is not available.",
            ResponseStatusCode = 503
        });
    }
}
