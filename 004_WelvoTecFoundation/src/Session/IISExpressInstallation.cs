/*
 * Lists the IIS Express installations registered under the local machine's
 * SOFTWARE\Microsoft\IISExpress key, reading the 32-bit registry view first and then, on a 64-bit
 * OS, the 64-bit view. Each subkey that has a non-empty string InstallPath becomes one
 * installation. Both views are read lazily, so the registry is read only when the result is
 * enumerated and is read again on every enumeration.
 */
using Microsoft.Win32;

namespace WelvoTec.Foundation.Session;

public class IISExpressInstallation
{
    public string InstallDirectory { get; }
    public string Version { get; }
    public bool Is64Bit { get; }

    public IISExpressInstallation(string installDirectory, string version, bool is64Bit)
    {
        // Only the directory and version are checked for null; an empty string passes.
        InstallDirectory = installDirectory ?? throw new ArgumentNullException(nameof(installDirectory));
        Version = version ?? throw new ArgumentNullException(nameof(version));
        Is64Bit = is64Bit;
    }

    /// <summary>
    /// The 32-bit entries come first, so callers that take the first match prefer them.
    /// </summary>
    public static IEnumerable<IISExpressInstallation> GetAll()
    {
        IEnumerable<IISExpressInstallation> installations = Create(false);
        if (Environment.Is64BitOperatingSystem)
        {
            installations = installations.Concat(Create(true));
        }

        return installations;
    }

    /// <summary>
    /// This is an iterator, so the registry keys stay open until enumeration ends or the enumerator
    /// is disposed.
    /// </summary>
    private static IEnumerable<IISExpressInstallation> Create(bool is64Bit)
    {
        using RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, is64Bit ? RegistryView.Registry64 : RegistryView.Registry32);
        using RegistryKey? versionKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\IISExpress");
        if (versionKey == null)
            yield break;

        string[] subKeyNames = versionKey.GetSubKeyNames();
        foreach (string name in subKeyNames)
        {
            using RegistryKey? installKey = versionKey.OpenSubKey(name);
            if (installKey == null)
                continue;

            // Subkeys whose InstallPath is missing, not a string or empty are skipped rather than
            // reported.
            if (installKey.GetValue("InstallPath") is not string installPath || string.IsNullOrEmpty(installPath))
                continue;

            // The subkey name is used when there is no string Version value, so a subkey "10.0"
            // without Version yields Version "10.0".
            var version = installKey.GetValue("Version") as string ?? name;
            yield return new(installPath, version, is64Bit);
        }
    }
}
