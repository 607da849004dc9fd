/*
 * Reads the web browsers registered under HKLM\SOFTWARE\Clients\StartMenuInternet into
 * IBrowserInfo records, and opens URLs with error reporting. GetInstalledBrowsers scans the
 * registry once per instance and caches the result. Each registry subkey goes through
 * TryLoadBrowser, which gathers a display name, small and large icons and the shell open command,
 * and drops entries that lack the command. Display names and icons are stored as module path plus
 * resource id strings, which TryParseResourcePathAndId splits before the module is loaded or its
 * icons are extracted. OpenUrlAsync stands apart and reports failures through the logger and a
 * message box.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using Windows.Win32;
using Windows.Win32.System.LibraryLoader;
using Windows.Win32.UI.WindowsAndMessaging;
using Exception = System.Exception;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class BrowserService : IBrowserService
{
    private readonly IMessageBoxService messageBoxService;
    private readonly ILogger<BrowserService> logger;
    /// <summary>
    /// Cached result of the first registry scan, null until GetInstalledBrowsers runs; registry
    /// changes after that are not seen by this instance.
    /// </summary>
    private IBrowserInfo[]? browsers;

    public BrowserService(IMessageBoxService messageBoxService, ILogger<BrowserService> logger)
    {
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public IBrowserInfo[] GetInstalledBrowsers()
    {
        browsers ??= LoadBrowsers().ToArray();
        // The clone keeps callers from replacing entries in the cached array; it is a shallow
        // copy, so the IBrowserInfo objects themselves are shared.
        return (IBrowserInfo[])browsers.Clone();
    }

    /// <summary>
    /// Runs lazily as an iterator, so the StartMenuInternet key stays open until enumeration ends;
    /// the ToArray in GetInstalledBrowsers drains it at once. A missing key yields an empty
    /// sequence.
    /// </summary>
    private IEnumerable<IBrowserInfo> LoadBrowsers()
    {
        using RegistryKey? startMenuInternetKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Clients\StartMenuInternet");

        if (startMenuInternetKey != null)
        {
            foreach (string canonicalName in startMenuInternetKey.GetSubKeyNames())
            {
                if (TryLoadBrowser(startMenuInternetKey, canonicalName, out IBrowserInfo? browser))
                    yield return browser;
            }
        }
    }

    private bool TryLoadBrowser(RegistryKey startMenuInternetKey, string canonicalName, [NotNullWhen(true)] out IBrowserInfo? browser)
    {
        using RegistryKey? browserKey = startMenuInternetKey.OpenSubKey(canonicalName);
        if (browserKey != null)
        {
            // The name falls back first to the key's default value, then to the subkey name
            // itself.
            string displayName = GetBrowserDisplayName(browserKey) ?? canonicalName;
            BrowserIcons icons = GetBrowserIcons(browserKey);
            string? openCommand = GetBrowserOpenCommand(browserKey);

            // Name and icons are optional, but a browser with no open command can't be launched,
            // so it is skipped.
            if (openCommand != null)
            {
                browser = new BrowserInfo(canonicalName, displayName, icons.Small, icons.Large, openCommand);
                return true;
            }
        }

        browser = null;
        return false;
    }

    private static bool TryParseResourcePathAndId(string input, [NotNullWhen(true)] out string? modulePath, out int resourceId)
    {
        // The optional leading @ is consumed before the path, and the greedy path group makes the
        // last comma followed by digits the separator; for example "@C:\Apps\app.exe,-101" gives
        // path "C:\Apps\app.exe" and id -101.
        Match match = Regex.Match(input, @"@?(?<path>.+),(?<id>-?\d+)");
        if (match.Success)
        {
            modulePath = match.Groups["path"].Value;
            resourceId = int.Parse(match.Groups["id"].Value);
            return true;
        }

        modulePath = null;
        resourceId = 0;
        return false;
    }

    private string? GetBrowserDisplayName(RegistryKey browserKey)
    {
        string? localizedString = (string?)browserKey.GetValue("LocalizedString");
        if (localizedString != null && TryParseResourcePathAndId(localizedString, out string? modulePath, out int resourceId))
        {
            using FreeLibrarySafeHandle hModule = PInvoke.LoadLibraryEx(modulePath, LOAD_LIBRARY_FLAGS.LOAD_LIBRARY_AS_DATAFILE);
            if (!hModule.IsInvalid)
            {
                Span<char> buffer = stackalloc char[4096];
                // Math.Abs turns a negative registry id such as -101 into string id 101;
                // LoadString returns the number of characters copied, so 0 falls through to the
                // key's default value.
                int length = PInvoke.LoadString(hModule, (uint)Math.Abs(resourceId), buffer, buffer.Length);
                if (length > 0)
                    return buffer.Slice(0, length).ToString();
            }
        }

        return (string?)browserKey.GetValue(null);
    }

    private BrowserIcons GetBrowserIcons(RegistryKey browserKey)
    {
        using RegistryKey? browserIconKey = browserKey.OpenSubKey("DefaultIcon");
        if (browserIconKey != null)
        {
            string? iconPath = (string?)browserIconKey.GetValue(null);
            HICON smallIconHandle = default;
            HICON largeIconHandle = default;
            try
            {
                // ExtractIconEx returns the number of icons it extracted, so 0 leaves both handles
                // at their default values and falls through to the empty result; a negative id
                // selects the icon by resource id, a non-negative one by index.
                if (iconPath != null
                    && TryParseResourcePathAndId(iconPath, out string? modulePath, out int iconId)
                    && PInvoke.ExtractIconEx(modulePath, iconId, new Span<HICON>(ref largeIconHandle), new Span<HICON>(ref smallIconHandle)) != 0)
                {
                    return new BrowserIcons(CreateIconBitmapSource(smallIconHandle), CreateIconBitmapSource(largeIconHandle));
                }
            }
            finally
            {
                // Both handles are destroyed on every path, after the bitmap sources have been
                // built, so no icon handle outlives this method.
                ImageHelper.DestroyIconSafely(smallIconHandle);
                ImageHelper.DestroyIconSafely(largeIconHandle);
            }
        }

        return new BrowserIcons(null, null);
    }

    private static BitmapSource? CreateIconBitmapSource(HICON iconHandle)
    {
        // Covers the case where extraction filled only one of the two handles; that size then gets
        // a null image.
        if (!iconHandle.IsNull)
        {
            return ImageHelper.CreateIconBitmapSource(iconHandle);
        }

        return null;
    }

    private string? GetBrowserOpenCommand(RegistryKey browserKey)
    {
        using RegistryKey? openCommandKey = browserKey.OpenSubKey(@"shell\open\command");
        // Null when the shell\open\command subkey is missing or has no default value.
        return (string?)openCommandKey?.GetValue(null);
    }

    public async Task OpenUrlAsync(string url, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(url);

        // Exceptions from opening the URL are logged and shown as an error message box instead of
        // propagating to the caller.
        try
        {
            WebBrowserHelper.OpenUrl(url);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Failed to open url '{Url}' in web browser.", url);
            await messageBoxService.ShowErrorAsync(string.Format(Strings.OpenBrowserUrlErrorMessage, url));
        }
    }

    /// <summary>
    /// Pairs the small and large icon images; either can be null.
    /// </summary>
    private record BrowserIcons(BitmapSource? Small, BitmapSource? Large);
}
