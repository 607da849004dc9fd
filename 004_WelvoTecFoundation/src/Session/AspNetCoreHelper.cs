namespace WelvoTec.Foundation.Session;

/// <summary>
/// Contains helpers for handling all aspects of ASP.NET Core session profiling.
/// </summary>
public static class AspNetCoreHelper
{
    /// <summary>
    /// Determines the principal HTTP URLs for the ASP.NET Core application.
    /// </summary>
    public static string[] GetActualApplicationUrls(string? applicationUrls)
    {
        if (!string.IsNullOrWhiteSpace(applicationUrls))
        {
            var httpUrls = applicationUrls.Split(';', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
            if (httpUrls.Length > 0)
            {
                return [.. httpUrls.Select(ReplaceWildcardHostName)];
            }
        }

        return ["http://localhost:5000"];
    }

    /// <summary>
    /// Normalizes an application URL by resolving a wildcard host name to localhost.
    /// </summary>
    private static string ReplaceWildcardHostName(string httpUrl)
    {
        string localhostUrl = httpUrl.Replace("//*:", "//localhost:");
        if (localhostUrl.Length == httpUrl.Length)
        {
            localhostUrl = httpUrl.Replace("//+:", "//localhost:");
            if (localhostUrl.Length == httpUrl.Length)
            {
                return httpUrl.Replace("//0.0.0.0:", "//localhost:");
            }
        }

        return localhostUrl;
    }

    /// <summary>
    /// Determines the HTTPS port for the ASP.NET Core application.
    /// </summary>
    public static int? GetHttpsPort(string? applicationUrls)
    {
        // Returns the port of the first https URL, taken after wildcards are resolved. With the
        // fallback URL the result is always null.
        foreach (string httpUrl in GetActualApplicationUrls(applicationUrls))
        {
            if (Uri.TryCreate(httpUrl, UriKind.Absolute, out Uri? uri)
                && uri.Scheme.Equals("https", StringComparison.OrdinalIgnoreCase))
            {
                return uri.Port;
            }
        }

        return null;
    }

    /// <summary>
    /// Attempts to guess the working directory for a .NET assembly from its executable path.
    /// This function walks up the path tree and checks whether a folder containing the web root 
    /// folder can be found. The first such folder is returned. If none is found, the directory of the executable
    /// is returned. If the exe is in an environment like C:\MyProject\bin\Debug, the output is likely "C:\MyProject".
    /// </summary>
    /// <param name="executablePath">
    /// The path of the executable file to search.
    /// </param>
    /// <param name="webRoot">
    /// The name of the web root folder to search for; usually "wwwroot".
    /// </param>
    public static string? GuessWorkingDirectory(string executablePath, string webRoot = "wwwroot")
    {
        ArgumentException.ThrowIfNullOrEmpty(webRoot);

        try
        {
            string? directoryPath = Path.GetDirectoryName(executablePath);
            // Walks up the tree until GetDirectoryName returns null or empty at the root.
            for (string? path = directoryPath; !string.IsNullOrEmpty(path); path = Path.GetDirectoryName(path))
            {
                if (Directory.Exists(Path.Combine(path, webRoot)))
                {
                    return path;
                }
            }

            // Null is returned only when the path has no directory part or an exception was
            // thrown.
            if (!string.IsNullOrEmpty(directoryPath))
            {
                return directoryPath;
            }
        }
        catch
        {
            // Any exceptions - GuessWorkingDirectory must not throw.
        }

        return null;
    }
}
