/*
 * Holds the IIS-specific checks and state behind an IIS profiling session, which calls it from its
 * validation, start, symbol-lookup and per-runtime filtering hooks. ValidateOptionsAsync must run
 * first. It checks the IIS version and the administration assembly, then uses an elevated trigger
 * client to confirm that the activation service exists and to fetch the IIS configuration. It then
 * validates every selector and the browser, and finally stores the union of the selected
 * application pool names. Later calls read the configuration and the pool set through properties
 * that throw until validation has set them. Symbol directories come from the physical paths of
 * applications in those pools, and runtimes are filtered by their APP_POOL_ID.
 */
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;
using Microsoft.Extensions.Logging;
using Nito.Disposables.Internals;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

internal class IISSessionImplementation
{
    /// <summary>
    /// Compared case-insensitively against the service list from the trigger client; IISSession
    /// also passes it to its base constructor.
    /// </summary>
    public const string ActivationServiceName = "WAS";

    /// <summary>
    /// Gets or sets whether it should be checked whether its service is installed on the machine.
    /// </summary>
    public bool IsActivationServiceCheckEnabled { get; set; } = true;

    /// <summary>
    /// Gets or sets whether it should be checked whether a process belongs to one of the profiled application pools.
    /// </summary>
    public bool IsAppPoolCheckEnabled { get; set; } = true;

    /// <summary>
    /// Gets or sets the minimum required version of IIS.
    /// </summary>
    public Version MinimumRequiredIISVersion { get; set; } = new Version(7, 0);

    private readonly ITriggerManager triggerManager;
    private readonly ILogger logger;
    private readonly Action<string, NotificationType> notify;
    private readonly Action<IRuntimeInfo, string, object?[]> logRuntimeNotProfiled;
    /// <summary>
    /// Null until ValidateOptionsAsync has fetched the configuration.
    /// </summary>
    private IISConfigurationMessage? iisConfiguration;
    /// <summary>
    /// Null until ValidateOptionsAsync has passed every check; holds names compared
    /// case-insensitively.
    /// </summary>
    private ImmutableHashSet<string>? profiledApplicationPoolNames;

    public IISSessionImplementation(ITriggerManager triggerManager, ILogger logger, Action<string, NotificationType> notify, Action<IRuntimeInfo, string, object?[]> logRuntimeNotProfiled, IEnumerable<IISItemSelector> profiledItems, string? browserUrl, string? canonicalBrowserName)
    {
        ArgumentNullException.ThrowIfNull(profiledItems, nameof(profiledItems));

        this.triggerManager = triggerManager ?? throw new ArgumentNullException(nameof(triggerManager));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this.notify = notify ?? throw new ArgumentNullException(nameof(notify));
        this.logRuntimeNotProfiled = logRuntimeNotProfiled ?? throw new ArgumentNullException(nameof(logRuntimeNotProfiled));
        ProfiledItems = profiledItems.ToReadOnlyCollection();
        BrowserUrl = browserUrl;
        CanonicalBrowserName = canonicalBrowserName;
    }

    /// <summary>
    /// Gets the item selector
    /// </summary>
    public ReadOnlyCollection<IISItemSelector> ProfiledItems { get; }

    /// <summary>
    /// Gets the URL of the web browser to be launched (optional).
    /// </summary>
    public string? BrowserUrl { get; }

    /// <summary>
    /// Gets the canonical name of the web browser to be launched (optional). If null, the default browser is used.
    /// </summary>
    public string? CanonicalBrowserName { get; }

    /// <summary>
    /// The loaded IIS configuration.
    /// </summary>
    public IISConfigurationMessage IISConfiguration =>
        iisConfiguration ?? throw new InvalidOperationException("IIS configuration is not initialized.");

    /// <summary>
    /// Throws until validation has completed, so symbol lookup and the app-pool check in
    /// IsProfilingEnabledAsync depend on ValidateOptionsAsync having succeeded.
    /// </summary>
    public ImmutableHashSet<string> ProfiledApplicationPoolNames =>
        profiledApplicationPoolNames ?? throw new InvalidOperationException("Profiled application pool names not initialized.");

    private void Notify(string message, NotificationType type) => notify(message, type);

    private void LogRuntimeNotProfiled(IRuntimeInfo runtime, string reason, params object?[] args) =>
        logRuntimeNotProfiled(runtime, reason, args);

    public async Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        var iisVersion = IISHelper.GetIISVersion();
        // A missing registry key or value gives null and is treated like a version that is too
        // old. With the default minimum of 7.0, version 10.0 passes and 6.0 fails.
        if (iisVersion == null || iisVersion < MinimumRequiredIISVersion)
        {
            Notify(string.Format(Strings.NewerIISVersionRequired, MinimumRequiredIISVersion), NotificationType.Error);
            throw new InvalidOperationException($"IIS {MinimumRequiredIISVersion} or later is required.");
        }
        if (!IISHelper.IsIISManagerInstalled())
        {
            Notify(Strings.IISManagementNotInstalled, NotificationType.Error);
            throw new InvalidOperationException("The IIS administration assembly cannot be found. Please install the IIS management console.");
        }

        // The elevated client is used only inside the following block and is disposed before the
        // configuration is processed.
        var triggerClient = await triggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken).ConfigureAwait(false);
        await using (triggerClient.ConfigureAwait(false))
        {
            if (IsActivationServiceCheckEnabled)
            {
                var serviceList = await triggerClient.GetWindowsServicesAsync(cancellationToken).ConfigureAwait(false);
                if (!serviceList.Any(s => s.ServiceName.Equals(ActivationServiceName, StringComparison.OrdinalIgnoreCase)))
                {
                    Notify(Strings.WindowsProcessActivationServiceNotInstalled, NotificationType.Error);
                    throw new InvalidOperationException("The Windows Process Activation Service is not installed. Please install the required IIS features.");
                }
            }

            try
            {
                iisConfiguration = await triggerClient.GetIISConfigurationAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // If the failure came from cancellation, this throws OperationCanceledException
                // instead of reporting a configuration error.
                cancellationToken.ThrowIfCancellationRequested();

                Notify(Strings.IISConfigError, NotificationType.Error);
                throw new InvalidOperationException("Cannot read the IIS configuration.", e);
            }
        }

        // Runs before any selector queries the configuration through TryGetSite or
        // TryGetApplication.
        iisConfiguration.RefreshLookupDictionaries();

        ValidateProfiledItems(iisConfiguration);

        if (!string.IsNullOrEmpty(CanonicalBrowserName) && !WebBrowserHelper.BrowserExists(CanonicalBrowserName))
        {
            Notify(string.Format(Strings.BrowserNotFound, CanonicalBrowserName), NotificationType.Error);
            throw new InvalidOperationException("Browser not found.");
        }

        // Runs last, so the pool set exists only when every earlier check passed; iisConfiguration
        // stays set even if a later check throws.
        InitializeProfiledApplicationPools(iisConfiguration);
    }

    private void ValidateProfiledItems(IISConfigurationMessage iisConfiguration)
    {
        // Every selector is checked before failing. For example, two failing selectors give a
        // two-line message joined with Environment.NewLine.
        var errors = new List<string>();

        foreach (var item in ProfiledItems)
        {
            if (!item.Validate(iisConfiguration, out var error))
            {
                errors.Add(error);
            }
        }

        if (errors.Count > 0)
        {
            var errorMessage = string.Join(Environment.NewLine, errors);
            Notify(errorMessage, NotificationType.Error);
            logger.LogError(errorMessage);

            throw new InvalidOperationException("Some of the configured item selectors returned validation errors.");
        }
    }

    private void InitializeProfiledApplicationPools(IISConfigurationMessage iisConfiguration)
    {
        // Unions the pools of all selectors, collapsing names that differ only in case. With no
        // profiled items the set is empty, so the app-pool check rejects every runtime.
        profiledApplicationPoolNames = ProfiledItems
            .SelectMany(i => i.GetApplicationPools(iisConfiguration))
            .ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
    }

    public Task OnStartAsync(CancellationToken cancellationToken)
    {
        // Only a non-empty URL opens a browser; a null browser name is passed through as is.
        if (!string.IsNullOrEmpty(BrowserUrl))
        {
            WebBrowserHelper.OpenUrl(BrowserUrl, CanonicalBrowserName);
        }

        return Task.CompletedTask;
    }

    public async Task<IEnumerable<string>> GetSymbolSearchDirectoriesAsync(CancellationToken cancellationToken)
    {
        // Directory enumeration runs through Task.Run, and the token is checked before each
        // physical directory is searched. The final Distinct removes directories found under more
        // than one root, such as nested virtual directories.
        return await Task.Run(() =>
            GetPhysicalApplicationDirectories()
                .SelectMany(
                    (path) =>
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        return GetDirectoriesWithPdbFiles(path);
                    })
                .Distinct()
                .ToArray(),
            cancellationToken).ConfigureAwait(false);
    }

    private string[] GetPhysicalApplicationDirectories()
    {
        // The property is read once, so it throws before the query starts instead of once per
        // application.
        var profiledApplicationPoolNames = ProfiledApplicationPoolNames;

        // Paths are deduplicated before and after expansion with the default case-sensitive
        // comparison, because two different raw paths can expand to the same text. Expanded paths
        // that do not exist are dropped.
        return IISConfiguration
            .Sites.SelectMany(s => s.Applications)
            .Where(a => profiledApplicationPoolNames.Contains(a.ApplicationPoolName))
            .SelectMany(application => application.VirtualDirectories)
            .Select(directory => directory.PhysicalPath)
            .Distinct()
            .Select(path =>
            {
                // A path that fails to expand is logged and dropped instead of failing the whole
                // lookup.
                try
                {
                    // Expand environment variables like "%SystemDrive%" now.
                    return Environment.ExpandEnvironmentVariables(path);
                }
                catch (Exception e)
                {
                    logger.LogWarning(e, "Failed to expand environment variables for virtual directory path \"{Path}\".", path);
                    return null;
                }
            })
            .WhereNotNull()
            .Distinct()
            .Where(Directory.Exists)
            .ToArray();
    }

    private IEnumerable<string> GetDirectoriesWithPdbFiles(string rootDirectory)
    {
        // Subdirectories are searched recursively and lazily. An I/O error during enumeration
        // propagates out of GetSymbolSearchDirectoriesAsync, because only GetDirectoryName
        // failures are caught below.
        var result = Directory.EnumerateFiles(rootDirectory, "*.pdb", new EnumerationOptions { RecurseSubdirectories = true })
            .Select(path =>
            {
                try
                {
                    return Path.GetDirectoryName(path);
                }
                catch (Exception e)
                {
                    logger.LogWarning(e, "Failed to get directory of path \"{Path}\".", path);
                    return null;
                }
            });

        // Null and empty directory names are removed first, which is what the null-forgiving
        // operator relies on. Each folder appears once, however many .pdb files it holds.
        return result.Where(p => !string.IsNullOrEmpty(p)).Distinct()!;
    }

    public Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime, nameof(runtime));

        // When this check is disabled, every runtime passes.
        if (IsAppPoolCheckEnabled)
        {
            // A runtime without the variable is never profiled while the check is enabled.
            if (!runtime.EnvironmentVariables.TryGetValue("APP_POOL_ID", out var appPoolId))
            {
                LogRuntimeNotProfiled(runtime, "Process has no APP_POOL_ID environment variable.");
                return Task.FromResult(false);
            }

            // The lookup is case-insensitive, so "DefaultAppPool" matches "defaultapppool"; it
            // throws if validation has not built the set.
            if (!ProfiledApplicationPoolNames.Contains(appPoolId))
            {
                LogRuntimeNotProfiled(runtime, "APP_POOL_ID '{AppPoolId}' is not contained in the list of profiled application pools.", appPoolId);
                return Task.FromResult(false);
            }
        }

        return Task.FromResult(true);
    }
}
