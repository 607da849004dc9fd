/*
 * Provides two file-system checks for sessions: where temporary result databases are placed, and
 * whether a directory's disk is nearly full.
 */
namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

using System.IO;
using Microsoft.Extensions.Logging;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

internal class SessionHelperService : ISessionHelperService
{
    private readonly ISessionSettings sessionSettings;
    private readonly ILogger<SessionHelperService> logger;

    public SessionHelperService(ISessionSettings sessionSettings, ILogger<SessionHelperService> logger)
    {
        this.sessionSettings = sessionSettings ?? throw new ArgumentNullException(nameof(sessionSettings));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public string GetTemporaryDatabaseDirectory()
    {
        try
        {
            // A configured path containing variables such as %TEMP% is expanded. A null or empty
            // setting falls back to the system temporary folder. So does an expansion that throws,
            // which is also logged as a warning.
            if (!string.IsNullOrEmpty(sessionSettings.TemporaryDatabaseDirectory))
                return Environment.ExpandEnvironmentVariables(sessionSettings.TemporaryDatabaseDirectory);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Cannot expand environment variables in temporary database directory path '{TemporaryDatabaseDirectory}'.", sessionSettings.TemporaryDatabaseDirectory);
        }

        return Path.GetTempPath();
    }

    public bool IsDiskFull(string directory)
    {
        ArgumentNullException.ThrowIfNull(directory);

        long freeBytes;
        try
        {
            // Any exception from the native query is caught below and treated as not full.
            freeBytes = NativeMethods.GetFreeDiskBytesForUser(directory);
        }
        catch
        {
            // We cannot say that the disk is full if we cannot get the free space.
            return false;
        }

        // The threshold is 100 * 1024 * 1024 = 104,857,600 bytes (100 MiB). For example, 99 MiB
        // free counts as full, while exactly 100 MiB does not.
        return freeBytes < 100 * 1024 * 1024;
    }
}
