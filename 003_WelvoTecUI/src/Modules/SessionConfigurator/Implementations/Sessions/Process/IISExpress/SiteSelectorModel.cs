/*
 * Loads the site list from an applicationhost config through a server manager and keeps the
 * selection across reloads of the same file. RefreshAsync records the config path, then reads the
 * named sites and sorts them. On failure it logs, clears the list and shows an error box. The
 * generated refresh command reruns it with the last recorded path.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal partial class SiteSelectorModel : SelectorModel<ISiteItem>, ISiteSelectorModel, IDisposable
{
    private readonly CancellationTokenSource disposeCts = new();
    private readonly IMessageBoxService messageBoxService;
    private readonly ILogger<SiteSelectorModel> logger;

    /// <summary>
    /// Last path given to RefreshAsync; the refresh command reuses it, and each refresh compares
    /// against it to detect a config change.
    /// </summary>
    private string? applicationHostConfigPath;

    public SiteSelectorModel(IMessageBoxService messageBoxService, ILogger<SiteSelectorModel> logger)
    {
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            disposeCts.Cancel();
    }

    [RelayCommand]
    private async Task OnRefreshAsync(CancellationToken cancellationToken)
    {
        await RefreshAsync(applicationHostConfigPath, cancellationToken);
    }

    public async Task<bool> RefreshAsync(string? applicationHostConfigPath, 
        CancellationToken cancellationToken = default)
    {
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(
            cancellationToken, disposeCts.Token);

        // The comparison happens before the field is overwritten, so a changed path drops the old
        // selection instead of matching a same-named site from another config.
        var sameConfigPath = this.applicationHostConfigPath == applicationHostConfigPath;

        this.applicationHostConfigPath = applicationHostConfigPath;

        IEnumerable<ISiteItem> newItems;

        try
        {
            using var serverManager = IISExpressHelper.CreateServerManager(applicationHostConfigPath);

            var iisExpressSites = serverManager
                .Sites.Where(s => !string.IsNullOrEmpty(s.Name))
                .Select(s => new SiteItem(s))
                .OrderBy(s => s.SiteName, StringComparer.CurrentCultureIgnoreCase)
                .ToArray();

            newItems = iisExpressSites;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            logger.LogError(ex, "Error while refreshing the IIS Express session configurator site list.");
            // The list is emptied so sites from a previous config do not stay selectable after a
            // failed load.
            Items.Clear();
            SelectedItem = null;

            await messageBoxService.ShowErrorAsync(string.Format(WelvoTec.Foundation.Strings.IISExpressConfigError, ex.Message));
            return false;
        }

        var selectedSiteName = sameConfigPath ? SelectedItem?.SiteName : null;

        ReplaceItems(newItems, selectedSiteName);
        return true;
    }

    /// <summary>
    /// New items are appended before the old ones are removed, so a kept selection points at a new
    /// instance. For example, three old and two new items grow to five, then the first three are
    /// removed.
    /// </summary>
    private void ReplaceItems(IEnumerable<ISiteItem> newItems, string? selectedSiteName)
    {
        var oldItemCount = Items.Count;

        foreach (var newItem in newItems)
        {
            Items.Add(newItem);

            // A null name never matches, so after a path change nothing is selected here.
            if (newItem.SiteName.Equals(selectedSiteName, StringComparison.OrdinalIgnoreCase))
                SelectedItem = newItem;
        }

        for (var i = 0; i < oldItemCount; i++)
        {
            Items.RemoveAt(0);
        }
    }

    public void SelectOrClear(string? siteName)
    {
        if (siteName is null)
            SelectedItem = null;
        else
        {
            // The match ignores case, like the selection kept by ReplaceItems; an unknown name
            // clears the selection.
            SelectedItem = Items.FirstOrDefault(i => i.SiteName.Equals(siteName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
