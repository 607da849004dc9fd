using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Services;

/// <summary>
/// Identifies the user in error reports and tracking by a random id kept in the per-user registry
/// key, made on first use.
/// </summary>
public static class TrackingHelper
{
    private const string UserIdValueName = "UserId";

    /// <summary>
    /// Null when no user id is available, i.e. where there is no registry.
    /// </summary>
    public static string? GetUserId()
    {
        if (!OperatingSystem.IsWindows())
        {
            return null;
        }

        if (RegistryHelper.GetUserValue(UserIdValueName) is string userId && userId.Length > 0)
        {
            return userId;
        }

        userId = Guid.NewGuid().ToString();
        RegistryHelper.SetUserValue(UserIdValueName, userId);
        return userId;
    }
}
