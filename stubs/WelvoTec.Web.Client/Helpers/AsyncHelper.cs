// Stand-in for the maker's async helpers.
using System.Text;

namespace WelvoTec.Web.Client.Helpers;

public static class AsyncHelper
{
    /// <summary>File reads that run off the calling thread.</summary>
    public static class File
    {
        public static Task<string> ReadAllTextAsync(string path, Encoding encoding, CancellationToken cancellationToken = default)
            => System.IO.File.ReadAllTextAsync(path, encoding, cancellationToken);
    }
}
