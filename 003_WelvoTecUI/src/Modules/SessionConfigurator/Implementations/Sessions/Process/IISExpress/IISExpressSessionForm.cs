/*
 * Drives the IIS Express session form. The user picks an application assembly, an
 * applicationhost.config file and a site, and the injected config detector fills in the rest.
 * Every change that needs detection or a site refresh is queued as a delegate on formUpdates and
 * run by DoFormUpdateAsync. That method runs one update at a time under an async lock and pauses
 * detection while it runs, so the property writes made by SetConfigAsync do not queue more
 * detections. Site selection changes rebuild the browser URL lists, and a new site name reruns
 * detection for that site. LoadSessionOptions and FillSessionOptions map between the form and
 * IISExpressSessionOptions, and SaveSettings records recent values in the shared settings object.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using FluentValidation;
using FluentValidation.Results;
using Nito.AsyncEx;
using System.Reactive;
using System.Reactive.Subjects;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Views;
using WelvoTec.Foundation.Session;
using System.Reactive.Linq;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

partial class IISExpressSessionForm : ProcessSessionForm, IIISExpressSessionForm
{
    private readonly IIISExpressSessionFormSettings formSettings;
    private readonly IValidator<IIISExpressSessionForm> validator;
    private readonly IFilePickerService filePickerService;
    private readonly IIISExpressConfigDetector configDetector;

    /// <summary>
    /// Entered for the whole of each queued update; while it is entered, all three change handlers
    /// skip detection.
    /// </summary>
    private readonly Scope pauseConfigDetectionScope = new();
    /// <summary>
    /// Set by the first activation or by LoadSessionOptions, so the initial site refresh is queued
    /// at most once and never on top of loaded options.
    /// </summary>
    private bool initialized;
    /// <summary>
    /// Held around each update so that two updates never interleave their awaits on the form's
    /// properties.
    /// </summary>
    private readonly AsyncLock mutex = new();
    /// <summary>
    /// Queue of pending form updates; each delegate gets its cancellation token only when
    /// DoFormUpdateAsync runs it.
    /// </summary>
    private readonly Subject<Func<CancellationToken, Task>> formUpdates = new();

    /// <summary>
    /// Evaluated once at construction; when false, RefreshSitesAsync leaves the site list
    /// untouched.
    /// </summary>
    public bool IsIISExpressInstalled { get; } = IISExpressHelper.IsIISExpressInstalled();

    public IServerVersionSelectorModel ServerVersionSelector { get; }

    public IWebOptionsViewModel WebOptions { get; }

    public IIISExpressFlagsModel IISExpressFlags { get; }

    [ObservableProperty]
    private string applicationAssemblyPath = string.Empty;

    [ObservableProperty]
    private string applicationHostConfigPath = string.Empty;

    [ObservableProperty]
    private string environment = AspNetCoreEnvironments.Development;

    public IISExpressSessionForm(
        ISessionFormDependencies baseDependencies,
        IProcessSessionFormDependencies processDependencies,
        IIISExpressSessionFormSettings formSettings,
        IValidator<IIISExpressSessionForm> validator,
        IFilePickerService filePickerService,
        IIISExpressConfigDetector configDetector,
        ISiteSelectorModel siteSelector, IServerVersionSelectorModel serverVersionSelector,
        IWebOptionsViewModel webOptions, IIISExpressFlagsModel iisExpressFlags)
        : base("IISExpress", baseDependencies, processDependencies, formSettings, SessionFormFlags.None)
    {
        this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
        this.validator = validator ?? throw new ArgumentNullException(nameof(validator));
        this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
        this.configDetector = configDetector ?? throw new ArgumentNullException(nameof(configDetector));
        SiteSelector = siteSelector ?? throw new ArgumentNullException(nameof(siteSelector));
        ServerVersionSelector = serverVersionSelector ?? throw new ArgumentNullException(nameof(serverVersionSelector));
        WebOptions = webOptions ?? throw new ArgumentNullException(nameof(webOptions));
        IISExpressFlags = iisExpressFlags ?? throw new ArgumentNullException(nameof(iisExpressFlags));
        // Seeds the defaults only when the saved list is empty, so a user's existing list is not
        // extended again on later constructions.
        if (formSettings.RecentEnvironments.Count == 0)
        {
            formSettings.RecentEnvironments.AddRange(AspNetCoreEnvironments.GetDefaultEnvironments());
        }
        // Read-only views over the live settings collections, so entries added later by
        // SaveSettings show up without rebuilding these views.
        RecentApplicationAssemblyPaths = new ReadOnlyObservableCollection<string>(formSettings.RecentApplicationAssemblyPaths);
        RecentApplicationHostConfigPaths = new ReadOnlyObservableCollection<string>(formSettings.RecentApplicationHostConfigPaths);
        RecentEnvironments = new ReadOnlyObservableCollection<string>(formSettings.RecentEnvironments);
        // The web options model is handed the same settings object the form uses.
        webOptions.Settings = formSettings;
        // The form owns the site selector and disposes it together with its subscriptions.
        Disposables.Add(siteSelector);

        // Handle form updates.
        Disposables.Add(formUpdates
            .DoLatest(DoFormUpdateAsync)
            .Subscribe());

        // Handle site changes.
        Disposables.Add(siteSelector
            .ObserveProperty(s => s.SelectedItem)
            .Subscribe(OnSiteItemChanged));
        // This subscription fires only when the site name differs from the last one seen, ignoring
        // case. Reselecting a same-named site still rebuilds the URLs through the subscription
        // above, but it does not rerun detection.
        Disposables.Add(siteSelector
            .ObserveProperty(s => s.SelectedItem)
            .DistinctUntilChanged(s => s?.SiteName, StringComparer.OrdinalIgnoreCase)
            .Subscribe(OnSiteNameChanged));
    }

    public ISiteSelectorModel SiteSelector { get; }

    public IReadOnlyList<string> RecentApplicationAssemblyPaths { get; }
    public IReadOnlyList<string> RecentApplicationHostConfigPaths { get; }
    public IReadOnlyList<string> RecentEnvironments { get; }

    public override string Name => Strings.IISExpressSessionFormName;

    public override ResourceKey LargeIcon => SessionConfiguratorResourceKeys.IISExpressSessionLargeIcon;

    private IDisposable PauseConfigDetection()
    {
        return pauseConfigDetectionScope.Enter();
    }

    private bool IsConfigDetectionPaused => pauseConfigDetectionScope.IsEntered;

    private void UpdateForm(Func<CancellationToken, Task> update)
    {
        formUpdates.OnNext(update);
    }

    /// <summary>
    /// Waits for the lock, then enters the pause scope before running the update and leaves it
    /// afterwards. Paths or site selections changed by the update are therefore not fed back into
    /// detection.
    /// </summary>
    private async Task DoFormUpdateAsync(Func<CancellationToken, Task> update, CancellationToken cancellationToken)
    {
        using (await mutex.LockAsync(cancellationToken))
        using (PauseConfigDetection())
        {
            await update(cancellationToken);
        }
    }

    private void OnSiteItemChanged(ISiteItem? site)
    {
        RefreshBrowserUrls();
    }

    private void OnSiteNameChanged(ISiteItem? site)
    {
        // A null site (a cleared selection) or a name change made during an update queues nothing.
        if (!IsConfigDetectionPaused && site is not null)
        {
            UpdateForm(async cancellationToken =>
            {
                // Detection runs on the thread pool with the current assembly and config paths
                // plus the chosen site name. Its result then overwrites both paths, the site
                // selection and the browser URL.
                var config = await Task.Run(() =>
                    configDetector.Detect(
                        ApplicationAssemblyPath, ApplicationHostConfigPath, site.SiteName,
                        cancellationToken), cancellationToken);
                await SetConfigAsync(config, cancellationToken);
            });
        }
    }

    /// <summary>
    /// Rebuilds two lists in WebOptions from the selected site: the valid base URLs, and the
    /// browser URL models offered for selection.
    /// </summary>
    private void RefreshBrowserUrls()
    {
        var selectedSite = SiteSelector.SelectedItem;

        if (selectedSite is null)
        {
            WebOptions.ValidBaseUrls.Clear();
        }
        else
        {
            WebOptions.ValidBaseUrls.Reset(selectedSite.BrowserUrls.Select(s => s.Url));
        }

        // Create a URL model for each URL grouped by browser URL setting.
        // Order them by setting name and add them to this control, plus recent URLs.
        var urlModels = (selectedSite is null ? [] : BrowserUrlModel.OrderByGroupThenUrl(selectedSite.BrowserUrls));
        // Recent URLs from settings follow the site's own URLs. For example, a site with two URLs
        // and three recent entries yields five models, with the site's two first.
        var recentModels = BrowserUrlModel.CreateRecent(formSettings.RecentBrowserUrls);
        WebOptions.BrowserUrls.Reset(urlModels.Concat(recentModels));
    }

    protected override void OnActivated()
    {
        base.OnActivated();
        // The first activation queues a site refresh against the current config path; later
        // activations do nothing.
        if (!initialized)
        {
            initialized = true;
            UpdateForm(RefreshSitesAsync);
        }
    }

    private async Task RefreshSitesAsync(CancellationToken cancellationToken)
    {
        if (IsIISExpressInstalled)
        {
            await SiteSelector.RefreshAsync(ApplicationHostConfigPath, cancellationToken);
        }
    }

    public override bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions, nameof(sessionOptions));

        return sessionOptions is IISExpressSessionOptions;
    }

    public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions, nameof(sessionOptions));

        // Assumes CanLoadSessionOptions accepted these options; any other options type throws
        // InvalidCastException here.
        var options = (IISExpressSessionOptions)sessionOptions;
        base.LoadSessionOptions(sessionOptions);
        // Marks the form as initialized so that a later first activation does not queue a second
        // site refresh. The update below already refreshes sites through SetConfigAsync.
        initialized = true;

        UpdateForm(async cancellationToken =>
        {
            await SetConfigAsync(new IISExpressConfig(options.ApplicationAssemblyPath, options.ApplicationHostConfigPath,
                options.SiteName, options.BrowserUrl), cancellationToken);

            // Set after SetConfigAsync within the same paused update, so these writes trigger no
            // detection; a null environment becomes an empty string.
            Environment = options.Environment ?? string.Empty;
            ServerVersionSelector.SelectOrClear(options.InstallDirectory);
            WebOptions.BrowserSelector.SelectOrClear(options.CanonicalBrowserName);
            IISExpressFlags.SetSelectedFlags(options.IISExpressSessionFlags);
        });
    }

    /// <summary>
    /// Writes both paths (null becomes empty), reloads the site list for the new config path, then
    /// passes the site name to SelectOrClear and sets the browser URL. The refresh has to come
    /// first so the name is matched against the list for the new config file.
    /// </summary>
    private async Task SetConfigAsync(IIISExpressConfig config, CancellationToken cancellationToken)
    {
        ApplicationAssemblyPath = config.ApplicationAssemblyPath ?? string.Empty;
        ApplicationHostConfigPath = config.ApplicationHostConfigPath ?? string.Empty;

        await RefreshSitesAsync(cancellationToken);

        SiteSelector.SelectOrClear(config.SiteName);
        WebOptions.BrowserUrl = config.BrowserUrl ?? string.Empty;
    }

    public override ValidationResult Validate() => validator.Validate(this);

    protected override ProfilerSessionOptions CreateSessionOptions() => new IISExpressSessionOptions();

    protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions, nameof(sessionOptions));

        var options = (IISExpressSessionOptions)sessionOptions;
        // Base options are filled first. The checks below then throw InvalidOperationException
        // when no server version or no site is selected, so callers need both selections before
        // filling.
        base.FillSessionOptions(sessionOptions);

        // Server version.
        if (ServerVersionSelector.SelectedItem is null)
            throw new InvalidOperationException("No server version selected.");

        // Site.
        if (SiteSelector.SelectedItem is null)
            throw new InvalidOperationException("No site selected.");

        options.InstallDirectory = ServerVersionSelector.SelectedItem.InstallDirectory;
        options.SiteName = SiteSelector.SelectedItem.SiteName;

        // Paths.
        options.ApplicationHostConfigPath = ApplicationHostConfigPath.WhiteSpaceToNull();

        // URL.
        options.BrowserUrl = WebOptions.BrowserUrl.WhiteSpaceToNull();
        options.CanonicalBrowserName = WebOptions.BrowserSelector.SelectedItem?.CanonicalName;

        // Flags.
        options.IISExpressSessionFlags = IISExpressFlags.GetSelectedFlags();

        // Empty or whitespace-only path and environment values are stored as null rather than as
        // empty strings.
        options.ApplicationAssemblyPath = ApplicationAssemblyPath.WhiteSpaceToNull();
        options.Environment = Environment.WhiteSpaceToNull();
    }

    public override void SaveSettings()
    {
        base.SaveSettings();

        // Each current value is passed to SessionFormHelper.AddRecent together with its settings
        // list. RefreshBrowserUrls then rebuilds the URL models so that a newly recorded browser
        // URL appears among the recent entries.
        SessionFormHelper.AddRecent(ApplicationAssemblyPath, formSettings.RecentApplicationAssemblyPaths);
        SessionFormHelper.AddRecent(ApplicationHostConfigPath, formSettings.RecentApplicationHostConfigPaths);
        SessionFormHelper.AddRecent(Environment, formSettings.RecentEnvironments);
        SessionFormHelper.AddRecent(WebOptions.BrowserUrl, formSettings.RecentBrowserUrls);
        RefreshBrowserUrls();
    }

    [RelayCommand]
    private async Task SelectApplicationAssemblyPathAsync()
    {
        var path = await filePickerService.SelectExistingFileAsync(Strings.WebApplicationAssemblyFilterName + "|*.exe;*.dll",
            ApplicationAssemblyPath);
        // A null result means no file was chosen, and the current path is kept. A chosen path goes
        // through the property setter and can therefore trigger detection.
        if (path != null)
        {
            ApplicationAssemblyPath = path;
        }
    }

    [RelayCommand]
    private async Task SelectApplicationHostConfigPathAsync()
    {
        var path = await filePickerService.SelectExistingFileAsync(Strings.ApplicationHostConfig + "|*.config",
            ApplicationHostConfigPath);
        if (path != null)
        {
            ApplicationHostConfigPath = path;
        }
    }

    partial void OnApplicationAssemblyPathChanged(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        // Detection from the assembly runs only when the path names an existing file, so partial
        // typing or a cleared box queues nothing.
        if (!IsConfigDetectionPaused && File.Exists(value))
        {
            UpdateForm(async cancellationToken =>
            {
                var config = await Task.Run(() => configDetector.Detect(value, cancellationToken), cancellationToken);
                await SetConfigAsync(config, cancellationToken);
            });
        }
    }

    partial void OnApplicationHostConfigPathChanged(string value)
    {
        ArgumentNullException.ThrowIfNull(value);

        // Unlike the assembly path, any config path value, including an empty one, queues
        // detection, paired with the current assembly path.
        if (!IsConfigDetectionPaused)
        {
            UpdateForm(async cancellationToken =>
            {
                var config = await Task.Run(() => configDetector.Detect(ApplicationAssemblyPath, value,
                    cancellationToken), cancellationToken);
                await SetConfigAsync(config, cancellationToken);
            });
        }
    }

    public override async Task<bool> ConfirmSessionStartAsync(CancellationToken cancellationToken = default)
    {
        // Confirm base class issues, if any.
        var confirmed = await base.ConfirmSessionStartAsync(cancellationToken);

        // If no issues with the base class, check this instance.
        if (confirmed)
        {
            // WebOptions is consulted only when the base class confirms; a false from the base is
            // returned without asking it.
            confirmed = await WebOptions.ConfirmSessionStartAsync(cancellationToken);
        }

        return confirmed;
    }
}
