using Microsoft.Win32;

using System.Diagnostics;
using System.Text.RegularExpressions;

namespace WelvoTec.Foundation.Common;

public static class WebBrowserHelper
{
    public static bool BrowserExists(string canonicalBrowserName)
    {
        ArgumentNullException.ThrowIfNull(canonicalBrowserName);
        return GetBrowserCommand(canonicalBrowserName) is not null;
    }

    /// <summary>
    /// Opens the <paramref name="url"/> with the system's default browser.
    /// </summary>
    public static void OpenUrl(string url)
    {
        ArgumentNullException.ThrowIfNull(url);
        OpenUrl(url, canonicalBrowserName: null);
    }

    /// <summary>
    /// Opens an <paramref name="url"/> with the specified browser, or with the system's default browser.
    /// </summary>
    /// <param name="url">The URL to open.</param>
    /// <param name="canonicalBrowserName">The canonical browser name, or <c>null</c> to open the <paramref name="url"/> with the system's default browser.</param>
    public static void OpenUrl(string url, string? canonicalBrowserName)
    {
        ArgumentNullException.ThrowIfNull(url);

        string executable;
        // Wraps the URL in quotes and percent-encodes embedded quotes so that it is passed as a
        // single argument.
        string arguments = '"' + url.Replace("\"", "%22") + '"';

        if (string.IsNullOrEmpty(canonicalBrowserName))
        {
            // Handing the URL to explorer.exe lets the shell open it with the default browser.
            executable = "explorer.exe";
        }
        else
        {
            // Throws when no shell open command is registered for the named browser.
            executable = GetBrowserCommand(canonicalBrowserName) ?? throw new ArgumentException("Browser not found.", nameof(canonicalBrowserName));
        }

        Process.Start(executable, arguments).Dispose();
    }

    /// <summary>
    /// Reads the browser's shell open command from the machine-wide StartMenuInternet registration.
    /// It returns null when the key or value is missing or blank, or when reading fails.
    /// </summary>
    private static string? GetBrowserCommand(string canonicalBrowserName)
    {
        ArgumentNullException.ThrowIfNull(canonicalBrowserName);

        if (canonicalBrowserName.Length == 0)
        {
            throw new ArgumentException("Invalid canonical browser name.", nameof(canonicalBrowserName));
        }

        string path = @"SOFTWARE\Clients\StartMenuInternet\" + canonicalBrowserName + @"\shell\open\command";

        try
        {
            using RegistryKey? key = Registry.LocalMachine.OpenSubKey(path);
            object? value = key?.GetValue(null);
            return string.IsNullOrWhiteSpace(value as string) ? null : (string)value;
        }
        catch
        {
            return null;
        }
    }

    public static string TidyUrl(string url)
    {
        ArgumentNullException.ThrowIfNull(url);

        if (string.IsNullOrWhiteSpace(url) || Regex.IsMatch(url, @"[^:]+:\D"))
        {
            return url;
        }

        return @"http://" + url;
    }
}
