// Stand-in for the maker's tracking information: the user id that Foundation's TrackingHelper keeps.
using WelvoTec.Foundation.Services;

namespace WelvoTec.Web.Client.Tracking;

public class TrackingInfo : ITrackingInfo
{
    public string? UserId => TrackingHelper.GetUserId();
}
