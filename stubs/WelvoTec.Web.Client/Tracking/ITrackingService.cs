// Stand-in for the maker's usage tracking service.
namespace WelvoTec.Web.Client.Tracking;

public interface ITrackingService
{
    void Track(string eventName, object? properties = null);

    void Track(TrackingEvent trackingEvent);
}
