/*
 * Reads, writes and deletes named values under one per-user registry key, ApplicationKey under
 * HKEY_CURRENT_USER. Get and set pass the full root-prefixed path to the static Registry methods.
 * Delete opens the subkey for writing and returns quietly when the key is absent.
 */
using Microsoft.Win32;

namespace WelvoTec.Foundation.Common;

public static class RegistryHelper
{
    public static string ApplicationKey => @"Software\Fenmelix\WelvoTec";

    private static readonly string userKey = @"HKEY_CURRENT_USER\" + ApplicationKey;

    public static object? GetUserValue(string valueName, object? defaultValue = null)
    {
        // Registry.GetValue returns null when the key does not exist and defaultValue when only
        // the value name is missing.
        return Registry.GetValue(userKey, valueName, defaultValue);
    }

    public static void SetUserValue(string valueName, object value)
    {
        // Registry.SetValue creates the key if it does not exist yet.
        Registry.SetValue(userKey, valueName, value);
    }

    public static void SetUserValue(string valueName, object value, RegistryValueKind valueKind)
    {
        Registry.SetValue(userKey, valueName, value, valueKind);
    }

    public static void DeleteUserValue(string valueName)
    {
        ArgumentNullException.ThrowIfNull(valueName);

        using RegistryKey? key = Registry.CurrentUser.OpenSubKey(ApplicationKey, true);
        if (key is null)
        {
            return;
        }

        // Passing false means a missing value name is ignored rather than thrown.
        key.DeleteValue(valueName, false);
    }
}
