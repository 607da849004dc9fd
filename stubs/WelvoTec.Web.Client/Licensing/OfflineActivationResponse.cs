// Stand-in for the maker's offline activation response (a file from the licence server holding an
// enciphered token). The licence server's key can't be had: DecipherAsync refuses every response.
namespace WelvoTec.Web.Client.Licensing;

public sealed class OfflineActivationResponse
{
    private OfflineActivationResponse()
    {
    }

    public static OfflineActivationResponse Create(string content)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(content);
        return new OfflineActivationResponse();
    }

    public Task<string> DecipherAsync(CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromException<string>(new InvalidDataException("The activation response cannot be deciphered: the licence server's key is not available."));
    }
}
