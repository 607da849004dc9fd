// Stand-in for the maker's offline activation file format: the request as UTF-8 JSON.
using System.Text.Json;

namespace WelvoTec.Web.Client.Licensing;

public static class OfflineActivationFile
{
    public static byte[] Serialize(OfflineActivationRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        return JsonSerializer.SerializeToUtf8Bytes(request, new JsonSerializerOptions { WriteIndented = true });
    }
}
