using Microsoft.Win32;
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Provides methods for IIS management.
/// </summary>
public static class IISHelper
{
    /// <summary>
    /// Determines whether the IIS administration API assembly is installed.
    /// </summary>
    public static bool IsIISManagerInstalled() =>
        File.Exists(ProfilerAssemblies.IISAdministrationAssemblyPath);

    /// <summary>
    /// Gets the version of the IIS metabase.
    /// </summary>
    public static Version? GetIISVersion()
    {
        // Returns null when the key or either value is missing, or when a value is not a 32-bit
        // integer.
        using var iisKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\W3SVC\Parameters");
        if (iisKey != null)
        {
            var majorVersion = iisKey.GetValue("MajorVersion") as int?;
            var minorVersion = iisKey.GetValue("MinorVersion") as int?;

            if (majorVersion != null && minorVersion != null)
            {
                return new Version(majorVersion.Value, minorVersion.Value);
            }
        }

        return null;
    }
}
