using Microsoft.Web.Administration;
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Contains helpers for handling all aspects of IIS Express session profiling.
/// </summary>
public static class IISExpressHelper
{
    /// <summary>
    /// Determines whether IIS Express is installed on the local machine.
    /// </summary>
    public static bool IsIISExpressInstalled()
    {
        // The administration assembly is checked first, before any installation lookup.
        return File.Exists(ProfilerAssemblies.IISExpressAdministrationAssemblyPath)
               && IISExpressInstallation.GetAll().Any();
    }

    /// <summary>
    /// Determines the full file name of `iisexpress.exe` in the specified IIS Express directory.
    /// </summary>
    public static string GetIISExpressExecutablePath(string iisExpressDirectory)
    {
        return Path.Combine(iisExpressDirectory, "iisexpress.exe");
    }

    /// <summary>
    /// Determines the full file name of the default IIS Express configuration file. This file may not exist
    /// if IIS Express hasn't been run before.
    /// </summary>
    public static string GetDefaultConfigPath()
    {
        // This is the per-user path under My Documents, not a machine-wide location.
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), @"IISExpress\config\applicationhost.config");
    }

    /// <summary>
    /// Creates a `ServerManager` instance for modifying IIS Express settings.
    /// </summary>
    public static ServerManager CreateServerManager(string applicationHostConfigPath)
    {
        // A null or empty path opens the default server configuration instead of a file.
        return !string.IsNullOrEmpty(applicationHostConfigPath)
            ? new ServerManager(applicationHostConfigPath)
            : new ServerManager();
    }
}
