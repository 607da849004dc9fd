// Stand-in for the maker's licence server, which can't be had: every request fails as it does when
// the server is unreachable (the HTTP client's HttpRequestException, connection error), so the
// program's own offline path runs; nothing is sent. It still refuses in the end: no answer comes,
// an imported offline response is never deciphered (OfflineActivationResponse), no token is
// decoded or accepted (ActivationToken), and no token or key is made.
namespace WelvoTec.Web.Client;

internal static class LicenseServer
{
    public static Task<T> Refuse<T>(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromException<T>(new HttpRequestException(HttpRequestError.ConnectionError, "The licence server cannot be reached."));
    }
}
