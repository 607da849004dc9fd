/*
 * Runs IIS Express as a profiled process session. The constructor copies the options, validation
 * checks them against the file system and the application host configuration, and they are then
 * turned into command-line arguments and environment variables for the launch. The process's
 * standard output and error are captured line by line into two buffers. Before attaching, the
 * session can kill IIS Express workers that serve the same configuration and site, or every
 * iisexpress process. When the process exits by itself, the Exited handler stops the session with
 * the Automatic reason, and detaching then logs the captured output. The symbol search adds
 * directories under the site's physical paths that hold .pdb files.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Microsoft.Web.VersionManager;
using Nito.Disposables.Internals;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

public class IISExpressSession : ProcessSession
{
    /// <summary>
    /// The output and error event handlers fill these buffers, and StandardOutput and StandardError
    /// read them when an unexpected exit is logged.
    /// </summary>
    private readonly ConcurrentLineBuffer standardOutput = new(100);
    private readonly ConcurrentLineBuffer standardError = new(100);

    public IISExpressSession(IISExpressSessionOptions options)
        : base(options)
    {
        ArgumentNullException.ThrowIfNull(options);
        // InstallDirectory is the only option that must be present; all the others may stay null.
        InstallDirectory = options.InstallDirectory ?? throw new ArgumentException($"{nameof(options.InstallDirectory)} is null.", nameof(options));
        SiteName = options.SiteName;
        ApplicationHostConfigPath = options.ApplicationHostConfigPath;
        BrowserUrl = options.BrowserUrl;
        CanonicalBrowserName = options.CanonicalBrowserName;
        IISExpressSessionFlags = options.IISExpressSessionFlags;
        ApplicationAssemblyPath = options.ApplicationAssemblyPath;
        Environment = options.Environment;
    }

    public string? InstallDirectory { get; }
    public string? SiteName { get; }
    public string? ApplicationHostConfigPath { get; }
    public string? BrowserUrl { get; }
    public string? CanonicalBrowserName { get; }
    public IISExpressSessionFlags IISExpressSessionFlags { get; }
    public string? ApplicationAssemblyPath { get; }
    /// <summary>
    /// Inside this class the name Environment refers to this property, so the code below writes
    /// System.Environment in full to reach the framework type.
    /// </summary>
    public string? Environment { get; }

    /// <summary>
    /// Base validation runs first. Each check then posts a localized notification and throws, so
    /// the user sees the first failed check only. The checks run in this order: install directory,
    /// executable, config file, site, browser, assembly.
    /// </summary>
    protected override async Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        await base.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);

        if (!Directory.Exists(InstallDirectory))
        {
            Notify(string.Format(Strings.IISExpressDirectoryNotFound, InstallDirectory), NotificationType.Error);
            throw new InvalidOperationException("The IIS Express installation directory was not found.");
        }

        var executablePath = IISExpressHelper.GetIISExpressExecutablePath(InstallDirectory);
        if (!File.Exists(executablePath))
        {
            Notify(string.Format(Strings.IISExpressExecutableNotFound, executablePath), NotificationType.Error);
            throw new InvalidOperationException("The IIS Express executable file was not found.");
        }

        // An empty config path is allowed here. In that case ServerManager and the IIS Express
        // command line fall back to their defaults.
        if (!string.IsNullOrEmpty(ApplicationHostConfigPath) &&
            !File.Exists(ApplicationHostConfigPath))
        {
            Notify(string.Format(Strings.IISExpressApplicationHostConfigNotFound, ApplicationHostConfigPath), NotificationType.Error);
            throw new InvalidOperationException("The IIS Express application host configuration file was not found.");
        }

        // The site is looked up in the configuration given by ApplicationHostConfigPath. A failure
        // to read that configuration is reported separately from a site that is absent.
        if (!string.IsNullOrEmpty(SiteName))
        {
            bool siteExists;
            try
            {
                using var serverManager = CreateServerManager();
                // A null result from the Sites indexer means there is no site with that name.
                siteExists = serverManager.Sites[SiteName] != null;
            }
            catch (Exception ex)
            {
                Notify(string.Format(Strings.IISExpressConfigError, ex.Message), NotificationType.Error);
                throw new InvalidOperationException("Cannot read the IIS Express application host configuration.", ex);
            }

            if (!siteExists)
            {
                Notify(string.Format(Strings.IISExpressWebsiteNotFound, SiteName), NotificationType.Error);
                throw new InvalidOperationException("The IIS Express website was not found.");
            }
        }

        if (!string.IsNullOrEmpty(CanonicalBrowserName))
        {
            if (!WebBrowserHelper.BrowserExists(CanonicalBrowserName))
            {
                Notify(string.Format(Strings.BrowserNotFound, CanonicalBrowserName), NotificationType.Error);
                throw new InvalidOperationException("Browser not found.");
            }
        }

        if (!string.IsNullOrEmpty(ApplicationAssemblyPath) &&
            !File.Exists(ApplicationAssemblyPath))
        {
            Notify(string.Format(Strings.IISExpressApplicationAssemblyNotFound, ApplicationAssemblyPath), NotificationType.Error);
            throw new InvalidOperationException("The web application assembly was not found.");
        }
    }

    /// <summary>
    /// Each argument is added with a leading space, and embedded quotes are escaped. For example,
    /// SiteName My "Site" becomes  /site:"My \"Site\"". With neither a site nor a config set,
    /// Arguments is empty.
    /// </summary>
    protected override Task PrepareStartInfoAsync(ProcessStartInfo startInfo, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(startInfo);

        var arg = new System.Text.StringBuilder();
        if (!string.IsNullOrEmpty(SiteName))
        {
            arg.AppendFormat(" /site:\"{0}\"", SiteName.Replace("\"", "\\\""));
        }
        if (!string.IsNullOrEmpty(ApplicationHostConfigPath))
        {
            arg.AppendFormat(" /config:\"{0}\"", ApplicationHostConfigPath.Replace("\"", "\\\""));
        }

        // The null-forgiving operator holds because the constructor rejects a null
        // InstallDirectory.
        startInfo.FileName = IISExpressHelper.GetIISExpressExecutablePath(InstallDirectory!);
        startInfo.Arguments = arg.ToString();
        // Redirecting the output and error streams requires UseShellExecute to be false.
        startInfo.UseShellExecute = false;
        startInfo.CreateNoWindow = true;
        startInfo.RedirectStandardOutput = true;
        startInfo.RedirectStandardError = true;

        // For .NET Core applications that use the ASP.NET Core Module (ANCM), this option allows for using a different Root and Arguments option in the ASP.NET Core Module that IIS uses to spawn the application. 
        startInfo.Environment["ANCM_PREFER_ENVIRONMENT_VARIABLES"] = "true";
        // The check is case-insensitive, so App.EXE matches and App.dll does not.
        if (!string.IsNullOrEmpty(ApplicationAssemblyPath) &&
            ApplicationAssemblyPath.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)) // Only applicable for self-contained apps.
        {
            startInfo.Environment["ANCM_LAUNCHER_PATH"] = ApplicationAssemblyPath;
        }

        // Setting ASPNETCORE_ENVIRONMENT variable to indicate the environment in which the app is running.
        if (!string.IsNullOrEmpty(Environment))
        {
            // Here Environment is the session option string, not System.Environment.
            startInfo.EnvironmentVariables["ASPNETCORE_ENVIRONMENT"] = Environment;
        }

        return Task.CompletedTask;
    }

    protected override async Task OnProcessStartingAsync(Process process, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(process);
        await base.OnProcessStartingAsync(process, cancellationToken).ConfigureAwait(false);

        // Without EnableRaisingEvents, the Exited event is not raised and the automatic stop in
        // Process_Exited never runs.
        process.EnableRaisingEvents = true;
        process.Exited += Process_Exited;
        process.OutputDataReceived += Process_OutputDataReceived;
        process.ErrorDataReceived += Process_ErrorDataReceived;
    }

    protected override async Task OnProcessStartedAsync(Process process, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(process);
        await base.OnProcessStartedAsync(process, cancellationToken).ConfigureAwait(false);
        // Asynchronous reading works only because PrepareStartInfoAsync redirected both streams.
        // From here on, each line arrives through the DataReceived handlers.
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    /// <summary>
    /// The Exited delegate returns void, so this handler is async void. Passing the Automatic
    /// reason is what makes DetachProfileesAsync log the captured output.
    /// </summary>
    private async void Process_Exited(object? sender, EventArgs e)
    {
        await StopAsync(ProfilerStopReason.Automatic, default).ConfigureAwait(false);
    }

    private void Process_OutputDataReceived(object sender, DataReceivedEventArgs e)
    {
        // Data is null when the stream closes, so that end signal is not stored as a line.
        if (e.Data != null)
        {
            standardOutput.AppendLine(e.Data);
        }
    }

    private void Process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
    {
        if (e.Data != null)
        {
            standardError.AppendLine(e.Data);
        }
    }

    public string StandardOutput => standardOutput.ToString();
    public string StandardError => standardError.ToString();

    /// <summary>
    /// Workers matching this site are killed only when the Microsoft.Web assembly file exists.
    /// Errors other than cancellation are logged and do not stop the start. With the
    /// StopRunningWorkersBeforeStart flag set, every iisexpress process is then killed. All of this
    /// happens before the base attach runs.
    /// </summary>
    protected override async Task AttachProfileesAsync(CancellationToken cancellationToken)
    {
        if (File.Exists(ProfilerAssemblies.MicrosoftWebAssemblyPath))
        {
            try
            {
                await KillMatchingWorkersAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Logger.LogError(ex, "Failed to stop matching IIS Express worker processes.");
            }
        }
        if (IISExpressSessionFlags.HasFlag(IISExpressSessionFlags.StopRunningWorkersBeforeStart))
        {
            await KillAllWorkersAsync(cancellationToken).ConfigureAwait(false);
        }

        await base.AttachProfileesAsync(cancellationToken).ConfigureAwait(false);
    }

    protected override async Task OnStartAsync(CancellationToken cancellationToken)
    {
        await base.OnStartAsync(cancellationToken).ConfigureAwait(false);
        // The browser opens only after the base start has finished. CanonicalBrowserName is passed
        // as it is, and it may be null.
        if (!string.IsNullOrEmpty(BrowserUrl))
        {
            WebBrowserHelper.OpenUrl(BrowserUrl, CanonicalBrowserName);
        }
    }

    /// <summary>
    /// Only the Automatic reason, which Process_Exited sets, leads to logging. A stop for any other
    /// reason only runs the base detach.
    /// </summary>
    protected override async Task DetachProfileesAsync(ProfilerStopReason reason)
    {
        await base.DetachProfileesAsync(reason).ConfigureAwait(false);

        if (reason == ProfilerStopReason.Automatic)
        {
            var message = new System.Text.StringBuilder();
            // {StandardOutput} and {StandardError} are logging placeholders, not interpolation.
            // The logger fills them from the two arguments passed to LogError.
            message.AppendLine("IIS Express exited unexpectedly.")
                   .AppendLine("Standard output:")
                   .AppendLine("{StandardOutput}")
                   .AppendLine("Standard error:")
                   .Append("{StandardError}");

            Logger.LogError(message.ToString(), StandardOutput, StandardError);
            Notify(Strings.IISExpressExitedUnexpectedly, NotificationType.Error);
        }
    }

    private Microsoft.Web.Administration.ServerManager CreateServerManager()
    {
        return IISExpressHelper.CreateServerManager(ApplicationHostConfigPath);
    }

    /// <summary>
    /// The path is resolved in three steps: the explicit option, then the default configuration
    /// folder of the first IIS Express version that has one, then
    /// IISExpress\config\applicationhost.config under My Documents.
    /// </summary>
    private string GetActualApplicationHostConfigPath()
    {
        if (!string.IsNullOrEmpty(ApplicationHostConfigPath))
        {
            return ApplicationHostConfigPath;
        }

        using var versionManager = new IisVersionManager();
        var version = versionManager.GetAllVersionObjects().OfType<IisExpressVersion>().FirstOrDefault(v => !string.IsNullOrEmpty(v.DefaultConfigurationPath));
        if (version != null)
        {
            return Path.Combine(version.DefaultConfigurationPath, "applicationhost.config");
        }

        return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), @"IISExpress\config\applicationhost.config");
    }

    /// <summary>
    /// When no site name is set, the first site in the configuration is used. The result is null
    /// when the configuration has no sites.
    /// </summary>
    private string? GetActualSiteName()
    {
        if (!string.IsNullOrEmpty(SiteName))
        {
            return SiteName;
        }

        using var serverManager = CreateServerManager();
        return serverManager.Sites.FirstOrDefault()?.Name;
    }

    /// <summary>
    /// A worker is killed, together with its process tree, only when its application host path
    /// equals the resolved config path and it registers the resolved site name, compared
    /// case-insensitively. A failure for one worker is logged and the loop moves on to the next.
    /// </summary>
    private async Task KillMatchingWorkersAsync(CancellationToken cancellationToken)
    {
        var profiledApplicationHostConfigPath = GetActualApplicationHostConfigPath();
        var profiledSiteName = GetActualSiteName();
        // If either the config path or the site name is missing, nothing is killed.
        if (profiledApplicationHostConfigPath == null || profiledSiteName == null)
        {
            return;
        }

        using var runtimeStatusClient = new Microsoft.Web.RuntimeStatus.RuntimeStatusClient();
        var workerProcesses = runtimeStatusClient.GetAllWorkerProcesses();
        foreach (var workerProcess in workerProcesses)
        {
            try
            {
                if (PathHelper.PathEquals(workerProcess.ApplicationHostPath, profiledApplicationHostConfigPath) &&
                    workerProcess.RegisteredSites.Any(siteName => string.Equals(siteName, profiledSiteName, StringComparison.OrdinalIgnoreCase)))
                {
                    using var process = Process.GetProcessById(workerProcess.ProcessId);
                    process.Kill(entireProcessTree: true);
                    await process.WaitForExitAsync(cancellationToken);
                }
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Logger.LogError(ex, "Failed to stop matching IIS Express worker processes.");
            }

            // Each worker is disposed after its check, whether it matched, was skipped or failed
            // with a logged error.
            workerProcess.Dispose();
        }
    }

    /// <summary>
    /// Every process named iisexpress is killed, whatever site or configuration it serves. If the
    /// process list cannot be read, a warning is logged and the method returns. Failures on single
    /// processes are logged, and every Process object is disposed in the finally block.
    /// </summary>
    private async Task KillAllWorkersAsync(CancellationToken cancellationToken)
    {
        Process[] workers;
        try
        {
            workers = Process.GetProcessesByName("iisexpress");
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Failed to get list of running IIS Express processes to kill.");
            return;
        }

        foreach (var worker in workers)
        {
            try
            {
                worker.Kill(entireProcessTree: true);
                await worker.WaitForExitAsync(cancellationToken);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                Logger.LogWarning(ex, "Failed to kill running IIS Express process.");
            }
            finally
            {
                worker.Dispose();
            }
        }
    }

    protected override async Task<IEnumerable<string>> GetSymbolSearchDirectoriesAsync(CancellationToken cancellationToken)
    {
        // Add physical webapp directories.
        var searchDirectories = await base.GetSymbolSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false);

        using var serverManager = CreateServerManager();
        // The site is chosen the same way as in GetActualSiteName: the named site, or else the
        // first one.
        var site = string.IsNullOrEmpty(SiteName) ? serverManager.Sites.FirstOrDefault() : serverManager.Sites[SiteName];
        if (site != null)
        {
            var physicalApplicationDirectories = GetPhysicalApplicationDirectories(site);

            // Find directories with symbol files, because enumerating all relevant files might be very slow.
            Func<string, IEnumerable<string>> getDirectoriesWithPdbFiles = path =>
            {
                cancellationToken.ThrowIfCancellationRequested();
                return GetDirectoriesWithPdbFiles(path);
            };

            // The recursive .pdb search runs on the thread pool. Cancellation is checked before
            // each root directory, and Distinct removes duplicates across roots. For example,
            // roots C:\a and C:\a\sub that both reach C:\a\sub\bin yield that directory once.
            var moreSearchDirectories = await Task.Run(() =>
            {
                return physicalApplicationDirectories
                    .SelectMany(getDirectoriesWithPdbFiles)
                    .Distinct()
                    .ToArray();
            }, cancellationToken).ConfigureAwait(false);
            searchDirectories = searchDirectories.Concat(moreSearchDirectories);
        }

        return searchDirectories;
    }

    /// <summary>
    /// Paths are de-duplicated before and after expansion. Paths that fail to expand become null
    /// and are removed, and directories that do not exist are dropped. For example,
    /// %SystemDrive%\web and C:\web merge into one entry when SystemDrive is C:.
    /// </summary>
    private string[] GetPhysicalApplicationDirectories(Microsoft.Web.Administration.Site site)
    {
        return site.Applications
            .SelectMany(application => application.VirtualDirectories)
            .Select(directory => directory.PhysicalPath)
            .Distinct()
            .Select(path =>
            {
                try
                {
                    return System.Environment.ExpandEnvironmentVariables(path);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(ex, "Failed to expand environment variables for virtual directory path \"{Path}\".", path);
                    return null!;
                }
            })
            .WhereNotNull()
            .Distinct()
            .Where(Directory.Exists)
            .ToArray();
    }

    private IEnumerable<string> GetDirectoriesWithPdbFiles(string rootDirectory)
    {
        // A new EnumerationOptions skips inaccessible entries and hidden or system files by
        // default. The enumeration is lazy, so it runs inside the ToArray call of
        // GetSymbolSearchDirectoriesAsync.
        var pdbFilePaths = Directory.EnumerateFiles(rootDirectory, "*.pdb", new EnumerationOptions { RecurseSubdirectories = true });
        var directories = pdbFilePaths.Select(path =>
        {
            try
            {
                return Path.GetDirectoryName(path);
            }
            catch (Exception ex)
            {
                Logger.LogWarning(ex, "Failed to get directory of path \"{Path}\".", path);
                return null;
            }
        });
        // A directory that holds several .pdb files is returned once, and empty or failed results
        // are dropped.
        return directories.Where(p => !string.IsNullOrEmpty(p)).Distinct()!;
    }

    protected override async Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime);
        // The file-name comparison is case-insensitive. Every other runtime is left to the base
        // class to decide.
        if (Path.GetFileName(runtime.ExecutablePath).Equals("iisexpresstray.exe", StringComparison.OrdinalIgnoreCase))
        {
            // Don't profile the iisexpresstray.exe process.
            return false;
        }

        return await base.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false);
    }

    protected override bool ProfileChildProcesses => true;
}
