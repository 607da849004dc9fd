/*
 * Holds the browser URL and the URL lists for a web session, and decides whether the session may
 * start. ConfirmSessionStartAsync takes one of two paths: an empty URL may raise a warning, and a
 * non-empty URL is checked against ValidBaseUrls, asking the user before going on. Settings must
 * be assigned before that call reaches either path, or it throws. The prompt callbacks write back
 * to Settings to turn the matching warning off.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ActiproSoftware.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;

internal partial class WebOptionsViewModel : ObservableObject, IWebOptionsViewModel
{
    private readonly IUserPromptService userPromptService;

    public IBindableList<IBrowserUrlModel> BrowserUrls { get; } = new BindableCollection<IBrowserUrlModel>();

    public IBindableList<string> ValidBaseUrls { get; } = new BindableCollection<string>();

    /// <summary>
    /// The CommunityToolkit generator turns this field into a BrowserUrl property with change
    /// notification.
    /// </summary>
    [ObservableProperty]
    private string browserUrl = string.Empty;

    public WebOptionsViewModel(IUserPromptService userPromptService, IBrowserSelectorModel browserSelector)
    {
        this.userPromptService = userPromptService ?? throw new ArgumentNullException(nameof(userPromptService));
        BrowserSelector = browserSelector ?? throw new ArgumentNullException(nameof(browserSelector));
    }

    public IBrowserSelectorModel BrowserSelector { get; }

    [ObservableProperty]
    private IWebOptionsSettings? settings;

    public async Task<bool> ConfirmSessionStartAsync(CancellationToken cancellationToken = default)
    {
        // Whitespace-only input counts as empty.
        if (string.IsNullOrWhiteSpace(BrowserUrl))
        {
            return await ConfirmEmptyBrowserUrlAsync(cancellationToken);
        }
        return await ValidateBrowserUrlAsync(cancellationToken);
    }

    private async Task<bool> ConfirmEmptyBrowserUrlAsync(CancellationToken cancellationToken)
    {
        if (Settings == null)
        {
            throw new InvalidOperationException("Settings object is not set.");
        }
        if (!Settings.WarnOnEmptyBrowserUrl)
        {
            return true;
        }
        // Only Cancel blocks the start; the callback clears WarnOnEmptyBrowserUrl whenever the
        // prompt service invokes it.
        return (await userPromptService.ShowUserPromptAsync(Strings.NoBrowserUrlSpecifiedWarning, UserPromptStandardButtons.OK | UserPromptStandardButtons.Cancel, UserPromptStandardImage.Warning, delegate (UserPromptStandardResult result)
        {
            Settings.WarnOnEmptyBrowserUrl = false;
        })) != UserPromptStandardResult.Cancel;
    }

    private async Task<bool> ValidateBrowserUrlAsync(CancellationToken cancellationToken)
    {
        if (Settings == null)
        {
            throw new InvalidOperationException("Settings object is not set.");
        }
        // No check is made when the warning is off or when no base URLs are known.
        if (!Settings.WarnOnIncorrectBrowserUrl || ValidBaseUrls.Count == 0)
        {
            return true;
        }
        if (Uri.TryCreate(BrowserUrl, UriKind.RelativeOrAbsolute, out var browserUri) && ValidBaseUrls.Any((string baseUrl) => Uri.TryCreate(baseUrl, UriKind.RelativeOrAbsolute, out var baseUri) && baseUri.IsBaseOf(browserUri)))
        {
            return true;
        }
        // Only No blocks the start, so Yes or any other result lets the session go ahead.
        return (await userPromptService.ShowUserPromptAsync(Strings.IncorrectBrowserUrlSpecifiedWarning, UserPromptStandardButtons.Yes | UserPromptStandardButtons.No, UserPromptStandardImage.Question, delegate (UserPromptStandardResult result)
        {
            Settings.WarnOnIncorrectBrowserUrl = false;
        })) != UserPromptStandardResult.No;
    }
}
