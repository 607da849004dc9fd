/*
 * Wraps one IIS Express installation as a selectable server-version entry. It copies the install
 * directory and bitness and builds a display name from the version text and a 32- or 64-bit label.
 */
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;
using Version = System.Version;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal class ServerVersionItem : IServerVersionItem
{
    public ServerVersionItem(IISExpressInstallation installation)
    {
        ArgumentNullException.ThrowIfNull(installation);

        DisplayName = string.Format(Strings.IISExpressVersionFormat, installation.Version, 
            installation.Is64Bit ? Strings._64Bit : Strings._32Bit);

        InstallDirectory = installation.InstallDirectory;

        // If the version string does not parse, Version stays null, and the default comparer sorts
        // such entries before parsed ones in the selector.
        if (Version.TryParse(installation.Version, out var version))
            Version = version;

        Is64Bit = installation.Is64Bit;
    }

    public string DisplayName { get; }
    public string InstallDirectory { get; }
    public Version Version { get; }
    public bool Is64Bit { get; }
}
