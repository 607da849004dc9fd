// Stand-in for the maker's tracking information: the user id that Foundation keeps in the
// per-user registry key (value "UserId"); null before one is made.
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Services;

namespace WelvoTec.Web.Client.Tracking;

public class TrackingInfo : ITrackingInfo
{
    private const string UserIdValueName = "UserId";

    public string? UserId => RegistryHelper.GetUserValue(UserIdValueName) as string;
}
