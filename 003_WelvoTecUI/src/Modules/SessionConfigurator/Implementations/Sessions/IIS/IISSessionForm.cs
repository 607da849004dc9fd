/*
 * Builds the session form for profiling IIS applications. It combines a tree of IIS items from the
 * injected selector, the browser URL options and a service timeout, and turns them into
 * IISSessionOptions or IIS10SessionOptions according to the installed IIS major version. The tree
 * is refreshed in the background on first activation, or with a saved selection when options are
 * loaded. Every selection change rebuilds the browser URL list from the checked items plus the
 * recently used URLs. Loading and filling options mirror each other, except that only the pre-10
 * options type carries the service timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ActiproSoftware.Windows.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using FluentValidation;
using FluentValidation.Results;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Views;
using BrowserUrlModel = WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.BrowserUrlModel;
using IISProfilableItem = WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS.IIISProfilableItem;
using Strings = WelvoTec.UI.Strings;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal partial class IISSessionForm : SessionForm, IIISSessionForm
{
    private readonly IIISSessionFormSettings _formSettings;
    private readonly IValidator<IIISSessionForm> _validator;
    /// <summary>
    /// Read once in the constructor. When it is null, IsIIS10 is false and CreateSessionOptions
    /// builds the older options type.
    /// </summary>
    private readonly Version? _iisVersion;
    /// <summary>
    /// Set by the first activation or by LoadSessionOptions. This ensures the refresh with an empty
    /// selection starts at most once, and never after saved options have been loaded.
    /// </summary>
    private          bool     _initialized;

    public IISSessionForm(
        ISessionFormDependencies                 baseDependencies,
        IIISSessionFormSettings                  formSettings,
        IValidator<IIISSessionForm>              validator,
        IIISProfilableItemSelectorModel          profilableItemSelector,
        IWebOptionsViewModel                     webOptions)
        : base(
            "IIS",
            baseDependencies,
            formSettings,
            SessionFormFlags.ElevatedPrivilegesRequired)
    {
        _formSettings   = formSettings   ?? throw new ArgumentNullException(nameof(formSettings));
        _validator      = validator      ?? throw new ArgumentNullException(nameof(validator));
        ProfilableItemSelector = profilableItemSelector ?? throw new ArgumentNullException(nameof(profilableItemSelector));
        WebOptions             = webOptions                               ?? throw new ArgumentNullException(nameof(webOptions));
        _iisVersion            = IISHelper.GetIISVersion();

        // Subscribed here and removed in Dispose, so the browser URLs follow the checked items for
        // the whole life of the form.
        profilableItemSelector.SelectionChanged += ProfilableItemSelector_SelectionChanged;

        // The web options view model gets the same settings object that SaveSettings updates with
        // recent URLs.
        webOptions.Settings = formSettings;
    }

    public IIISProfilableItemSelectorModel ProfilableItemSelector { get; }
    
    public IWebOptionsViewModel WebOptions { get; }

    public override string Name => Strings.IISSessionFormName;

    public override ResourceKey LargeIcon => SessionConfiguratorResourceKeys.IISSessionLargeIcon;

    /// <summary>
    /// Detaches the handler before disposing the selector. The form disposes the selector it
    /// received, so it must not be shared with another owner.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            ProfilableItemSelector.SelectionChanged -= ProfilableItemSelector_SelectionChanged;
            ProfilableItemSelector.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// True only when the major version is 10 or more; for example, 8.5 gives false and 10.0 gives
    /// true. CreateSessionOptions uses it to pick the options type.
    /// </summary>
    public bool IsIIS10 => _iisVersion is not null && _iisVersion.Major >= 10;

    #region overrides

    protected override void OnActivated()
    {
        base.OnActivated();

        if (!_initialized)
        {
            _initialized = true;

            // Fire-and-forget refresh with a null selection. It starts only on the first
            // activation, so reactivating the form does not reload the tree.
            Async.Begin(() => ProfilableItemSelector.RefreshAsync(null, default));
        }
    }

    public override bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions, nameof(sessionOptions));

        // Both option types are accepted whatever IIS version is installed, so saved sessions of
        // either kind can be loaded.
        return sessionOptions is IISSessionOptions or IIS10SessionOptions;
    }

    public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions, nameof(sessionOptions));

        base.LoadSessionOptions(sessionOptions);

        // Marks the form initialized so a later OnActivated does not start its own refresh with a
        // null selection after this one.
        _initialized = true;

        if (sessionOptions is IISSessionOptions iisSessionOptions)
        {
            // The tree is rebuilt in the background with the saved selection applied, so the
            // checked items may appear only after this method returns.
            Async.Begin(() => ProfilableItemSelector.RefreshAsync(new IISProfilableItemSelection(iisSessionOptions), default));
            WebOptions.BrowserUrl = iisSessionOptions.BrowserUrl ?? String.Empty;
            WebOptions.BrowserSelector.SelectOrClear(iisSessionOptions.CanonicalBrowserName);
            // Only the pre-10 options carry a timeout. The cast keeps whole seconds, so 45.7
            // seconds becomes 45, and a missing timeout leaves the field null.
            ServiceTimeoutSeconds = (int?)iisSessionOptions.ServiceTimeout?.TotalSeconds;
        }
        else if (sessionOptions is IIS10SessionOptions iis10SessionOptions)
        {
            Async.Begin(() => ProfilableItemSelector.RefreshAsync(new IISProfilableItemSelection(iis10SessionOptions), default));
            WebOptions.BrowserUrl = iis10SessionOptions.BrowserUrl ?? String.Empty;
            WebOptions.BrowserSelector.SelectOrClear(iis10SessionOptions.CanonicalBrowserName);
        }
        else
        {
            // Any other options type is rejected, matching CanLoadSessionOptions.
            throw new ArgumentException("Cannot load session options.");
        }
    }

    public override ValidationResult Validate() => _validator.Validate(this);

    protected override ProfilerSessionOptions CreateSessionOptions() =>
        IsIIS10
            ? new IIS10SessionOptions()
            : new IISSessionOptions();

    protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions, nameof(sessionOptions));

        base.FillSessionOptions(sessionOptions);

        if (sessionOptions is IISSessionOptions iisSessionOptions)
        {
            // Appends the selectors gathered from the whole tree by GetSelection to the collection
            // the options already hold.
            iisSessionOptions.ProfiledItems.AddRange(ProfilableItemSelector.GetSelection().Selectors);
            iisSessionOptions.BrowserUrl         = WebOptions.BrowserUrl.WhiteSpaceToNull();
            iisSessionOptions.CanonicalBrowserName = WebOptions.BrowserSelector.SelectedItem?.CanonicalName;
            // Null stays null; for example, 30 becomes a 30-second TimeSpan.
            iisSessionOptions.ServiceTimeout     = this.ServiceTimeoutSeconds.HasValue
                ? TimeSpan.FromSeconds(this.ServiceTimeoutSeconds.Value)
                : null;
        }
        else if (sessionOptions is IIS10SessionOptions iis10SessionOptions)
        {
            iis10SessionOptions.ProfiledItems.AddRange(ProfilableItemSelector.GetSelection().Selectors);
            iis10SessionOptions.BrowserUrl         = WebOptions.BrowserUrl.WhiteSpaceToNull();
            iis10SessionOptions.CanonicalBrowserName = WebOptions.BrowserSelector.SelectedItem?.CanonicalName;
        }
        else
        {
            throw new ArgumentException("Cannot fill session options.");
        }
    }

    public override void SaveSettings()
    {
        base.SaveSettings();

        // Adds the current URL to the stored recent list, then rebuilds the list so the new entry
        // shows at once.
        SessionFormHelper.AddRecent(WebOptions.BrowserUrl, _formSettings.RecentBrowserUrls);
        RefreshBrowserUrls();
    }

    #endregion overrides

    #region bindings (called by view)

    #region event handlers	

    private void ProfilableItemSelector_SelectionChanged(object? sender, EventArgs e)
    {
        RefreshBrowserUrls();
    }

    #endregion event handlers

    /// <summary>
    /// URLs of the checked tree items become the valid base URLs and are listed ordered by group,
    /// then by URL, followed by the recent URLs from settings. Notifications are deferred so bound
    /// views see one update instead of one per clear and add.
    /// </summary>
    private void RefreshBrowserUrls()
    {
        var urls = new List<IBrowserUrlModel>();

        if (ProfilableItemSelector.RootItem is not null)
        {
            CollectBrowserUrls(ProfilableItemSelector.RootItem, urls);
        }

        WebOptions.ValidBaseUrls.Reset(urls.Select(u => u.Url));

        using (WebOptions.BrowserUrls.DeferNotifications())
        {
            WebOptions.BrowserUrls.Clear();
            WebOptions.BrowserUrls.AddRange(BrowserUrlModel.OrderByGroupThenUrl(urls));

            var recentUrls = BrowserUrlModel.CreateRecent(_formSettings.RecentBrowserUrls);
            WebOptions.BrowserUrls.AddRange(recentUrls);
        }
    }

    /// <summary>
    /// Depth-first walk. An item adds its URLs only when IsChecked is exactly true, so unchecked or
    /// null items add none, but their children are still visited.
    /// </summary>
    private static void CollectBrowserUrls(IISProfilableItem item, List<IBrowserUrlModel> browserUrls)
    {
        if (item.IsChecked == true)
        {
            browserUrls.AddRange(item.GetBrowserUrls());
        }

        foreach (var childItem in item.Items)
        {
            CollectBrowserUrls(childItem, browserUrls);
        }
    }

    #endregion bindings (called by view)

    /// <summary>
    /// Backs the generated ServiceTimeoutSeconds property. It starts at 30 and may be null; the
    /// validator checks its range.
    /// </summary>
    [ObservableProperty] private int? _serviceTimeoutSeconds = 30;

    /// <summary>
    /// Asks the base form first and the web options only if the base agreed, so a refusal at either
    /// step stops the session start.
    /// </summary>
    public override async Task<bool> ConfirmSessionStartAsync(
        CancellationToken cancellationToken = default)
    {
        var result = await base.ConfirmSessionStartAsync(cancellationToken);
        if (result)
        {
            result = await WebOptions.ConfirmSessionStartAsync(cancellationToken);
        }

        return result;
    }
}
