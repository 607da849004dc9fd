using System.Diagnostics;
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Provides all functionality for profiling an ASP.NET Core application started from its executable.
/// </summary>
public class AspNetCoreSession : ProcessSession
{
    public AspNetCoreSession(AspNetCoreSessionOptions options) : base(options)
    {
        ArgumentNullException.ThrowIfNull(options);
        // ExecutablePath must not be null. Arguments, WorkingDirectory and the other options may
        // be null, which means unset.
        ArgumentNullException.ThrowIfNull(options.ExecutablePath, $"{nameof(options)}.{nameof(options.ExecutablePath)}");

        ExecutablePath = options.ExecutablePath;
        Arguments = options.Arguments;
        WorkingDirectory = options.WorkingDirectory;
        Environment = options.Environment;
        ApplicationUrls = options.ApplicationUrls;
        BrowserUrl = options.BrowserUrl;
        CanonicalBrowserName = options.CanonicalBrowserName;
    }

    /// <summary>
    /// Gets the full file name of the executable to profile.
    /// </summary>
    public string ExecutablePath { get; }

    /// <summary>
    /// Gets the command line arguments for the session process start.
    /// </summary>
    public string? Arguments { get; }

    /// <summary>
    /// Gets the working directory for the session process start.
    /// </summary>
    public string? WorkingDirectory { get; }

    /// <summary>
    /// Gets the ASP.NET Core environment of the profiled application.
    /// </summary>
    public string? Environment { get; }

    /// <summary>
    /// Gets a semicolon-separated list of HTTP URLs the application is expected to listen on.
    /// </summary>
    public string? ApplicationUrls { get; }

    /// <summary>
    /// Gets an optional URL to browse after the application has started. Can be an absolute or relative URL.
    /// </summary>
    public string? BrowserUrl { get; }

    /// <summary>
    /// Gets the canonical name of the web browser to use for showing the session output and navigation.
    /// </summary>
    public string? CanonicalBrowserName { get; }

    /// <inheritdoc />
    protected override async Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        await base.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);

        if (!File.Exists(ExecutablePath))
        {
            Notify(string.Format(Strings.ExecutableFileNotFound, ExecutablePath), NotificationType.Error);
            throw new InvalidOperationException("The executable file was not found.");
        }

        if (!string.IsNullOrEmpty(WorkingDirectory) && !Directory.Exists(WorkingDirectory))
        {
            Notify(string.Format(Strings.WorkingDirectoryNotFound, WorkingDirectory), NotificationType.Error);
            throw new InvalidOperationException("The working directory was not found.");
        }

        if (!string.IsNullOrEmpty(CanonicalBrowserName) && !WebBrowserHelper.BrowserExists(CanonicalBrowserName))
        {
            Notify(string.Format(Strings.BrowserNotFound, CanonicalBrowserName), NotificationType.Error);
            throw new InvalidOperationException("Browser not found.");
        }
    }
    
    /// <inheritdoc />
    protected override Task PrepareStartInfoAsync(ProcessStartInfo startInfo, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(startInfo);

        startInfo.FileName = ExecutablePath;

        if (!string.IsNullOrEmpty(WorkingDirectory))
        {
            startInfo.WorkingDirectory = WorkingDirectory;
        }

        if (!string.IsNullOrEmpty(Arguments))
        {
            startInfo.Arguments = Arguments;
        }

        if (!string.IsNullOrEmpty(Environment))
        {
            // Each ASPNETCORE_* variable is set only when it has a value, so otherwise the
            // inherited or app default applies.
            startInfo.EnvironmentVariables["ASPNETCORE_ENVIRONMENT"] = Environment;
        }

        if (!string.IsNullOrEmpty(ApplicationUrls))
        {
            startInfo.EnvironmentVariables["ASPNETCORE_URLS"] = ApplicationUrls;
        }

        if (AspNetCoreHelper.GetHttpsPort(ApplicationUrls) is int httpsPort)
        {
            startInfo.EnvironmentVariables["ASPNETCORE_HTTPS_PORT"] = httpsPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        startInfo.UseShellExecute = false;
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override async Task OnStartAsync(CancellationToken cancellationToken)
    {
        await base.OnStartAsync(cancellationToken).ConfigureAwait(false);

        if (GetEffectiveBrowserUrl() is string browserUrlString)
        {
            // A fixed wait of 2 seconds before opening the browser gives the app time to start
            // listening. A cancellation during the wait throws.
            await Task.Delay(2000, cancellationToken).ConfigureAwait(false);
            WebBrowserHelper.OpenUrl(browserUrlString, CanonicalBrowserName);
        }
    }

    private string? GetEffectiveBrowserUrl()
    {
        return !string.IsNullOrWhiteSpace(BrowserUrl) && Uri.TryCreate(BrowserUrl, UriKind.RelativeOrAbsolute, out Uri? browserUrl)
            ? browserUrl.IsAbsoluteUri
                ? browserUrl.ToString()
                : Uri.TryCreate(AspNetCoreHelper.GetActualApplicationUrls(ApplicationUrls).First(), UriKind.Absolute, out Uri? baseUrl) && Uri.TryCreate(baseUrl, browserUrl, out Uri? combinedUrl)
                    ? combinedUrl.ToString()
                    : null
            : null;
    }
}
