/*
 * Finds which IIS Express site in an applicationhost.config serves a given application assembly,
 * and which browser URL to open for it. The path-only Detect searches candidate config files and
 * hands each one to the config-path overload, which scans every site for an application whose root
 * physical path relates to the assembly. The site-name overload resolves a named site directly and
 * still prefers a matching application's URL. Errors are logged and produce a result with null
 * site and URL, while cancellation propagates to the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;
using Microsoft.Extensions.Logging;
using Microsoft.Web.Administration;
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal class IISExpressConfigDetector : IIISExpressConfigDetector
{
    private readonly ILogger<IISExpressConfigDetector> logger;

    public IISExpressConfigDetector(ILogger<IISExpressConfigDetector> logger)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// A result counts as found only when its SiteName is set. If no config yields a site, or an
    /// enumeration error stops the search, the fallback carries the assembly path, which may
    /// already be the swapped .exe path.
    /// </summary>
    public IIISExpressConfig Detect(string applicationAssemblyPath, CancellationToken cancellationToken)
    {
        if (!string.IsNullOrWhiteSpace(applicationAssemblyPath))
        {
            try
            {
                // An assembly given as App.dll becomes App.exe only when that file exists beside
                // it. Otherwise the .dll path is kept.
                if (string.Equals(Path.GetExtension(applicationAssemblyPath), ".dll", StringComparison.OrdinalIgnoreCase))
                {
                    var exePath = Path.ChangeExtension(applicationAssemblyPath, ".exe");
                    if (File.Exists(exePath))
                    {
                        applicationAssemblyPath = exePath;
                    }
                }

                foreach (var applicationHostConfigPath in GetAppHostConfigPaths(applicationAssemblyPath))
                {
                    // Checked once per candidate config, so a long directory walk can be stopped
                    // between files.
                    cancellationToken.ThrowIfCancellationRequested();

                    var configWithFileName = Detect(applicationAssemblyPath, applicationHostConfigPath, cancellationToken);
                    if (!string.IsNullOrEmpty(configWithFileName.SiteName))
                    {
                        return configWithFileName;
                    }
                }
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                LogDetectionError(ex);
            }
        }

        return new IISExpressConfig(applicationAssemblyPath, null, null, null);
    }

    public IIISExpressConfig Detect(string applicationAssemblyPath, string? applicationHostConfigPath, CancellationToken cancellationToken)
    {
        if (!string.IsNullOrWhiteSpace(applicationAssemblyPath) && CanCreateServerManager(applicationHostConfigPath))
        {
            try
            {
                using var serverManager = IISExpressHelper.CreateServerManager(applicationHostConfigPath);
                var sites = serverManager.Sites;

                foreach (var site in sites)
                {
                    // The first site in the config's order with any matching application wins. Its
                    // URL comes from the first matching application that has a usable binding, and
                    // is null if none does.
                    var matchingApplications = GetMatchingApplications(site, applicationAssemblyPath).ToList();
                    if (matchingApplications.Count > 0)
                    {
                        var browserUrl = matchingApplications
                            .SelectMany(application => GetBrowserUrls(site, application))
                            .FirstOrDefault();

                        return new IISExpressConfig(applicationAssemblyPath, applicationHostConfigPath, site.Name, browserUrl);
                    }
                }
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                LogDetectionError(ex);
            }
        }

        return new IISExpressConfig(applicationAssemblyPath, applicationHostConfigPath, null, null);
    }

    public IIISExpressConfig Detect(
        string applicationAssemblyPath,
        string? applicationHostConfigPath,
        string? siteName,
        CancellationToken cancellationToken)
    {
        // A null or empty config path passes CanCreateServerManager, and CreateServerManager
        // receives it unchanged.
        if (CanCreateServerManager(applicationHostConfigPath) && !string.IsNullOrWhiteSpace(siteName))
        {
            try
            {
                using var serverManager = IISExpressHelper.CreateServerManager(applicationHostConfigPath);
                var site = serverManager.Sites[siteName];
                if (site is not null)
                {
                    // Matching applications come first and every application of the site follows,
                    // so a matching application's URL is preferred. Any other application of the
                    // site still supplies a URL when none matches.
                    var matchingApplications = string.IsNullOrWhiteSpace(applicationAssemblyPath)
                        ? []
                        : GetMatchingApplications(site, applicationAssemblyPath);

                    var browserUrl = matchingApplications.Concat(site.Applications)
                        .SelectMany(application => GetBrowserUrls(site, application))
                        .FirstOrDefault();

                    return new IISExpressConfig(
                        applicationAssemblyPath,
                        applicationHostConfigPath,
                        site.Name,
                        browserUrl);
                }
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                LogDetectionError(ex);
            }
        }

        // The requested site name is returned even when the site was not found, with no URL.
        return new IISExpressConfig(applicationAssemblyPath, applicationHostConfigPath, siteName, null);
    }

    /// <summary>
    /// Empty paths are accepted as they are, and any other path must point to an existing file.
    /// </summary>
    private static bool CanCreateServerManager(string? applicationHostConfigPath)
    {
        return string.IsNullOrEmpty(applicationHostConfigPath) || File.Exists(applicationHostConfigPath);
    }

    private void LogDetectionError(Exception ex)
    {
        logger.LogError(ex, "An error occurred while trying to detect IIS Express settings.");
    }

    private static System.Collections.Generic.IEnumerable<string> GetBrowserUrls(Site site, Application application)
    {
        // Bindings are ranked https, then http, then any other protocol. OrderBy is stable, so
        // bindings of equal rank keep their config order. Bindings that TryCreateUri rejects are
        // skipped.
        foreach (var binding in site.Bindings.OrderBy(binding =>
            binding.Protocol.ToLowerInvariant() switch
            {
                "https" => 0,
                "http" => 1,
                _ => 2,
            }))
        {
            if (BrowserUrlHelper.TryCreateUri(binding.Protocol, binding.BindingInformation, application.Path, out var browserUrl))
            {
                yield return browserUrl.ToString();
            }
        }
    }

    private static System.Collections.Generic.IEnumerable<Application> GetMatchingApplications(
        Site site,
        string applicationAssemblyPath)
    {
        foreach (var application in site.Applications)
        {
            var rootVirtualDirectory = application.VirtualDirectories["/"];
            // An application qualifies only if it has a "/" virtual directory with a non-blank
            // physical path for which PathHelper.IsSubPath holds against the assembly path.
            if (rootVirtualDirectory is not null
                && !string.IsNullOrWhiteSpace(rootVirtualDirectory.PhysicalPath)
                && PathHelper.IsSubPath(rootVirtualDirectory.PhysicalPath, applicationAssemblyPath))
            {
                yield return application;
            }
        }
    }

    private static System.Collections.Generic.IEnumerable<string> GetAppHostConfigPaths(string applicationAssemblyPath)
    {
        // The sequence is lazy: every applicationhost.config found recursively under each .vs
        // directory, nearest directory first, then the default config path last.
        return GetAppHostConfigSearchDirectories(applicationAssemblyPath)
            .SelectMany(directory => Directory.EnumerateFiles(directory, "applicationhost.config", SearchOption.AllDirectories))
            .Append(IISExpressHelper.GetDefaultConfigPath());
    }

    private static System.Collections.Generic.IEnumerable<string> GetAppHostConfigSearchDirectories(string applicationAssemblyPath)
    {
        // The walk runs upward to the root. For C:\src\App\bin\App.dll it checks
        // C:\src\App\bin\.vs, C:\src\App\.vs, C:\src\.vs and C:\.vs, and stops when
        // GetDirectoryName returns null or empty at the root.
        var directory = Path.GetDirectoryName(applicationAssemblyPath);
        while (!string.IsNullOrEmpty(directory))
        {
            var vsDirectory = Path.Combine(directory, ".vs");
            if (Directory.Exists(vsDirectory))
            {
                yield return vsDirectory;
            }

            directory = Path.GetDirectoryName(directory);
        }
    }
}
