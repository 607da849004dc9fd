// Stand-in for the maker's usage tracking client: the tracking server can't be had, so events are
// checked and dropped; nothing is sent.
namespace WelvoTec.Web.Client.Tracking;

public class ClientTrackingService : ITrackingService
{
    public void Track(string eventName, object? properties = null)
    {
        ArgumentException.ThrowIfNullOrEmpty(eventName);
    }

    public void Track(TrackingEvent trackingEvent)
    {
        ArgumentNullException.ThrowIfNull(trackingEvent);
        Track(trackingEvent.Name, trackingEvent.Properties);
    }
}
